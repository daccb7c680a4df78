/*
 * Closes this dialog whenever a CloseAuthorityWindowEvent is published through the shared Prism
 * event aggregator, and drops that subscription once the window has closed.
 */
using MIVOMEX.Framework;
using MIVOMEX.ParamSet.Events;
using CommonServiceLocator;
using Prism.Events;
using System;

namespace MIVOMEX.ParamSet.View
{
    /// <summary>
    /// AuthorityConfirmView.xaml 的交互逻辑
    /// </summary>
    public partial class AuthorityConfirmView : BaseDialog
    {
        private readonly SubscriptionToken _closeToken;
        private readonly IEventAggregator _eventAggregator;

        public AuthorityConfirmView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            // Runs Close on the UI thread, and the final true makes the aggregator keep a strong
            // reference to this handler.
            _closeToken = _eventAggregator.GetEvent<CloseAuthorityWindowEvent>().Subscribe(p =>
            {
                Close();

            }, ThreadOption.UIThread, true);
            this.Closed += AuthorityConfirmView_Closed;
        }
        #region 方法
        private void AuthorityConfirmView_Closed(object sender, EventArgs e)
        {
            // Without this unsubscribe, the strong reference would keep the closed window alive
            // and still receiving the event.
            _eventAggregator.GetEvent<CloseAuthorityWindowEvent>().Unsubscribe(_closeToken);
        }
        #endregion
    }
}
