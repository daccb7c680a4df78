/*
 * Closes this dialog whenever a CloseOnlineUpgradeWindowEvent is published, wherever the publisher
 * runs. The constructor gets the event aggregator, subscribes, and hooks Closed so the
 * subscription is removed with the window.
 */
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// OnlineUpgradeView.xaml 的交互逻辑
    /// </summary>
    public partial class OnlineUpgradeView : BaseDialog
    {
        private SubscriptionToken _closeToken;

        private IEventAggregator _eventAggregator;

        public OnlineUpgradeView()
        {
            InitializeComponent();

            // InitIoc must run before Subscribe, because Subscribe uses _eventAggregator.
            InitIoc();

            Subscribe();

            this.Closed += OnlineUpgradeView_Closed;
        }

        private void OnlineUpgradeView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseOnlineUpgradeWindowEvent>().Unsubscribe(_closeToken);
        }

        private void Subscribe()
        {
            // The true argument makes Prism hold a strong reference to the handler, so the Closed
            // handler must unsubscribe with this token.
            _closeToken = _eventAggregator.GetEvent<CloseOnlineUpgradeWindowEvent>().Subscribe(p =>
            {
                this.Close();
            }, ThreadOption.UIThread, true);
        }

        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }
    }
}
