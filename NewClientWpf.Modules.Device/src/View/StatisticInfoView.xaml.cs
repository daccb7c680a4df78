/*
 * Statistics dialog that closes when CloseStatisticInfoWindowEvent is published. It holds the
 * subscription token until its own Closed event removes it.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// StatisticInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class StatisticInfoView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private SubscriptionToken _closeToken;

        public StatisticInfoView()
        {
            // The aggregator is fetched before Subscribe runs, because Subscribe uses it. The
            // token Subscribe stores is later read by the Closed handler to unsubscribe.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitializeComponent();
            Subscribe();
            Closed += StatisticInfoView_Closed;
        }

        private void StatisticInfoView_Closed(object sender, System.EventArgs e)
        {
            _eventAggregator.GetEvent<CloseStatisticInfoWindowEvent>().Unsubscribe(_closeToken);
        }

        private void Subscribe()
        {
            _closeToken = _eventAggregator.GetEvent<CloseStatisticInfoWindowEvent>().Subscribe(p => {
                Close();
            }, ThreadOption.UIThread,true);
        }
    }
}
