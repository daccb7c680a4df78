/*
 * A dialog that closes when CloseDeviceDetailInfoWindowEvent is published. The constructor takes a
 * strong UI-thread subscription and stores its token, and the Closed handler uses that token to
 * unsubscribe, so the aggregator stops referencing the window once it closes.
 */
using CommonServiceLocator;
using Prism.Events;
using System;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Interaction logic for DeviceDetailView.xaml
    /// </summary>
    public partial class DeviceDetailView : BaseDialog
    {
        private readonly SubscriptionToken _closeToken;
        private readonly IEventAggregator _eventAggregator;

        public DeviceDetailView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = _eventAggregator.GetEvent<CloseDeviceDetailInfoWindowEvent>().Subscribe(p =>
            {
                Close();
            }, ThreadOption.UIThread, true);
            Closed += DeviceDetailView_Closed;
        }

        private void DeviceDetailView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseDeviceDetailInfoWindowEvent>().Unsubscribe(_closeToken);
        }
    }
}
