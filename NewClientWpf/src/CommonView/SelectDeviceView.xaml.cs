/*
 * A dialog that closes itself when CloseSelectDeviceEvent is published and then returns focus to
 * the main window. Its Closed handler releases that subscription. When the DataContext is a
 * SelectDeviceViewModel, it also unsubscribes the device data context, so cleanup runs however the
 * dialog is closed.
 */
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using System;
using CommonServiceLocator;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// SelectDeviceView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectDeviceView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        private SubscriptionToken _closeToken;

        public SelectDeviceView()
        {
            InitializeComponent();

            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            this.Closed += new EventHandler(SelectDeviceView_Closed);

            Subscribe();
        }

        void Subscribe()
        {
            // Handled on the UI thread because it closes the window; the token lets the Closed
            // handler drop this strong subscription.
            _closeToken = _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Subscribe(p =>
            {
                this.Close();

                System.Windows.Application.Current.MainWindow?.Focus();
                System.Windows.Application.Current.MainWindow?.Activate();
            }, ThreadOption.UIThread, true);
        }

        void SelectDeviceView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Unsubscribe(_closeToken);
            var dc = this.DataContext as SelectDeviceViewModel;
            if (dc != null) 
            {
                dc.DeviceDataContext.Unsubscribe();

                System.Windows.Application.Current.MainWindow?.Focus();
                System.Windows.Application.Current.MainWindow?.Activate();
            }
        }
    }

}
