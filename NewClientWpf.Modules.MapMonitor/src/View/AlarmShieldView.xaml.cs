/*
 * Dialog that closes itself when CloseAlarmShieldEvent is published. The subscription runs on the
 * UI thread and keeps a strong reference to its handler, so the Closed handler removes it by token
 * to stop a closed dialog from staying subscribed.
 */
using System;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.MapMonitor.View
{
    /// <summary>
    /// AlarmShieldView.xaml 的交互逻辑
    /// </summary>
    public partial class AlarmShieldView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private SubscriptionToken _closeToken;
        public AlarmShieldView() : base()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.Closed += AlarmShieldView_Closed;
            Subscribe();
        }

        private void AlarmShieldView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseAlarmShieldEvent>().Unsubscribe(_closeToken);
        }

        private void Subscribe()
        {
            // The token is kept for the Unsubscribe call in AlarmShieldView_Closed.
            _closeToken = _eventAggregator.GetEvent<CloseAlarmShieldEvent>().Subscribe(p =>
                {
                    Close();
                }
                ,ThreadOption.UIThread,true);
        }
    }
}
