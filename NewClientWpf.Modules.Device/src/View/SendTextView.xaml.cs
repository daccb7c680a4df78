/*
 * Code-behind for the send-text window. It subscribes to two aggregator events, one that closes
 * the window and one that scrolls the sendTextHistory box to its end, and drops both subscriptions
 * when the window closes.
 */
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// SendTextView.xaml 的交互逻辑
    /// </summary>
    public partial class SendTextView
    {
        private readonly SubscriptionToken _closeToken;
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _scrollToken;
        public SendTextView()
        {
            InitializeComponent();
            Closed += SendTextView_Closed;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // This event is delivered on a background thread, so Close is marshalled to the UI
            // thread through DispatcherHelper. The strong reference keeps the handler alive until
            // the Closed handler unsubscribes it with this token.
            _closeToken = _eventAggregator.GetEvent<CloseSendTextWindowEvent>().Subscribe(p=> {
                DispatcherHelper.CheckBeginInvokeOnUI(() => {
                    Close();
                });
            },ThreadOption.BackgroundThread,true);
            _scrollToken = _eventAggregator.GetEvent<ScrollToEndEvent>().Subscribe(p=> {
                this.sendTextHistory.ScrollToEnd();
            },ThreadOption.UIThread,true);
        }

        private void SendTextView_Closed(object sender, System.EventArgs e)
        {
            _eventAggregator.GetEvent<CloseSendTextWindowEvent>().Unsubscribe(_closeToken);
            _eventAggregator.GetEvent<ScrollToEndEvent>().Unsubscribe(_scrollToken);
        }
    }
}
