/*
 * Dialog that closes itself when CloseVehicleSettingSaveToMultiViewEvent is published. Once
 * closed, it removes that subscription using the token saved by Subscribe.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// VehicleSettingSaveToMultiView.xaml 的交互逻辑
    /// </summary>
    public partial class VehicleSettingSaveToMultiView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private SubscriptionToken _closeVehicleSettingSaveToMultiViewToken;

        public VehicleSettingSaveToMultiView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
            // Hooking Closed pairs with Subscribe. Without it, the strongly held handler would
            // keep this closed window reachable from the aggregator.
            Closed += VehicleSettingSaveToMultiView_Closed;
        }

        private void Subscribe()
        {
            // The string payload is ignored; any publish closes this dialog on the UI thread.
            _closeVehicleSettingSaveToMultiViewToken = _eventAggregator.GetEvent<CloseVehicleSettingSaveToMultiViewEvent>().Subscribe(str => {
                Close();
            }, ThreadOption.UIThread, true);
        }

        private void VehicleSettingSaveToMultiView_Closed(object sender, System.EventArgs e)
        {
            _eventAggregator.GetEvent<CloseVehicleSettingSaveToMultiViewEvent>().Unsubscribe(_closeVehicleSettingSaveToMultiViewToken);
        }
    }
}
