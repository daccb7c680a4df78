using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// EventSet.xaml 的交互逻辑
    /// </summary>
    public partial class EventSet : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private EventSetViewModel _model;
        private SubscriptionToken _closeToken;

        /// <summary>
        /// Subscribes to CloseJt808EventSetWindowEvent so a publisher can close this dialog; the
        /// handler runs on the UI thread.
        /// </summary>
        public EventSet(string DevId)
        {
            InitializeComponent();
            this.Model = new EventSetViewModel(DevId);
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this._closeToken = this._eventAggregator.GetEvent<CloseJt808EventSetWindowEvent>().Subscribe((data) =>
            {
                this.Close();

            }, ThreadOption.UIThread);
            // The token is released when the window closes so the event no longer reaches a closed
            // dialog.
            Closed += (a, b) =>
            {
                this._eventAggregator.GetEvent<CloseJt808EventSetWindowEvent>().Unsubscribe(this._closeToken);
            };
        }

        private EventSetViewModel Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
                DataContext = _model;
            }
        }
    }
}
