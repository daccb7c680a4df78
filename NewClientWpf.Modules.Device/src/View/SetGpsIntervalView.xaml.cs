/*
 * Dialog that closes itself when CloseSetGpsIntervalWindowEvent is published, and on close removes
 * that subscription using the saved token.
 */
using System.Windows.Controls;
using NewClientWpf.Controls;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// SetGpsIntervalView.xaml 的交互逻辑
    /// </summary>
    public partial class SetGpsIntervalView : BaseDialog
    {
        private readonly SubscriptionToken _closeToken;
        private readonly IEventAggregator _eventAggregator;

        public SetGpsIntervalView()
        {
            InitializeComponent();
            Closed += SetGpsIntervalView_Closed;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Handled on the UI thread with a strong reference, so the window stays subscribed
            // until its Closed handler unsubscribes. Publishes after that no longer reach this
            // instance.
            _closeToken = _eventAggregator.GetEvent<CloseSetGpsIntervalWindowEvent>().Subscribe(p=> {
                Close();
            },ThreadOption.UIThread,true);
            
        }

        private void SetGpsIntervalView_Closed(object sender, System.EventArgs e)
        {
            _eventAggregator.GetEvent<CloseSetGpsIntervalWindowEvent>().Unsubscribe(_closeToken);
        }
    }
}
