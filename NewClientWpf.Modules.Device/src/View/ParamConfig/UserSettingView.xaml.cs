/*
 * Dialog that closes itself whenever a CloseUserSettingEvent is published through the shared event
 * aggregator, then drops that subscription.
 */
using System;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View.ParamConfig
{
    /// <summary>
    ///     UserSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class UserSettingView : BaseDialog
    {
        private readonly SubscriptionToken _closeToken;
        private readonly IEventAggregator _eventAggregator;

        public UserSettingView()
        {
            InitializeComponent();

            Closed += UserSettingView_Closed;

            _eventAggregator =
                ServiceLocator.Current.GetInstance<IEventAggregator>();

            // True keeps a strong reference to the handler; UIThread runs Close on the dispatcher
            // whatever thread publishes.
            _closeToken =
                _eventAggregator.GetEvent<CloseUserSettingEvent>()
                    .Subscribe(p => { Close(); }, ThreadOption.UIThread, true);
        }

        private void UserSettingView_Closed(object sender, EventArgs e)
        {
            // Without this, the strong reference keeps the closed window alive and receiving later
            // events.
            _eventAggregator.GetEvent<CloseUserSettingEvent>()
                .Unsubscribe(_closeToken);
        }
    }
}
