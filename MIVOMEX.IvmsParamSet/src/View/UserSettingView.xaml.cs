/*
 * A dialog that closes itself when a CloseUserSettingEvent is published through the Prism event
 * aggregator resolved from the service locator, and drops that subscription once it has closed.
 */
using MIVOMEX.Framework;
using MIVOMEX.ParamSet.Events;
using Prism.Events;
using System;
using CommonServiceLocator;

namespace MIVOMEX.ParamSet.View
{
    /// <summary>
    /// UserSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class UserSettingView : BaseDialog
    {
        private readonly SubscriptionToken _closeToken;
        private readonly IEventAggregator _eventAggregator;
        public UserSettingView()
        {
            InitializeComponent();
            this.Closed += UserSettingView_Closed;
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Passing true keeps a strong reference to the handler, and UIThread runs Close on the
            // dispatcher thread whichever thread publishes.
            this._closeToken = this._eventAggregator.GetEvent<CloseUserSettingEvent>().Subscribe((p) =>
              {
                  this.Close();
              }, ThreadOption.UIThread, true);
        }
        private void UserSettingView_Closed(object sender, EventArgs e)
        {
            // Because the reference is strong, this token-based unsubscribe is what releases the
            // closed window from the aggregator.
            this._eventAggregator.GetEvent<CloseUserSettingEvent>().Unsubscribe(this._closeToken);
        }
    }
}
