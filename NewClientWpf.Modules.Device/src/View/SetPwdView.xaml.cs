using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Sets the unlock password of a logistics lock.
    /// Closes when CloseSetPwdWindowEvent is published.
    /// </summary>
    public partial class SetPwdView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _closeToken;

        public SetPwdView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = _eventAggregator.GetEvent<CloseSetPwdWindowEvent>().Subscribe(p => Close(), ThreadOption.UIThread, true);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseSetPwdWindowEvent>().Unsubscribe(_closeToken);
        }
    }
}
