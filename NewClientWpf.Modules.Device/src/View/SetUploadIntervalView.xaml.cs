using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Sets the longest position report interval of a lock.
    /// Closes when CloseSetUploadIntervalWindowEvent is published.
    /// </summary>
    public partial class SetUploadIntervalView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _closeToken;

        public SetUploadIntervalView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = _eventAggregator.GetEvent<CloseSetUploadIntervalWindowEvent>().Subscribe(p => Close(), ThreadOption.UIThread, true);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseSetUploadIntervalWindowEvent>().Unsubscribe(_closeToken);
        }
    }
}
