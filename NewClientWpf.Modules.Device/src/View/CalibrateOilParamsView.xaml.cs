/*
 * A dialog that closes on the UI thread when CloseCalibrateOilParamsWindowEvent is published.
 */
using CommonServiceLocator;
using Prism.Events;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;

namespace NewClientWpf.Modules.Device.View
{
	/// <summary>
	/// Interaction logic for CalibrateOilParamsView.xaml
	/// </summary>
	public partial class CalibrateOilParamsView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public CalibrateOilParamsView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
        }

        private void Subscribe()
        {
            // Subscribed with Prism's default weak reference; no token is kept, since nothing here
            // unsubscribes.
            _eventAggregator.GetEvent<CloseCalibrateOilParamsWindowEvent>().Subscribe(() => { Close(); }, ThreadOption.UIThread);
        }
    }
}
