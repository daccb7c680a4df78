using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// FormatHardDisk.xaml 的交互逻辑
    /// </summary>
    public partial class FormatHardDisk : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private SubscriptionToken _closeToken;
        /// <summary>
        /// Closed is hooked before the subscription exists; the handler reads _closeToken only when
        /// the window closes, by which time it has been assigned.
        /// </summary>
        public FormatHardDisk(string devID)
        {
            InitializeComponent();
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            DataContext = new FormatHardDiskViewModel(devID);
            Closed += (a, b) =>
            {
                this._eventAggregator.GetEvent<CloseDiskFormatWindowEvent>().Unsubscribe(this._closeToken);
            };
            // Publishing CloseDiskFormatWindowEvent closes this dialog on the UI thread.
            this._closeToken = this._eventAggregator.GetEvent<CloseDiskFormatWindowEvent>().Subscribe((data) =>
            {
                this.Close();

            }, ThreadOption.UIThread);
        }
    }
}
