using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// Sends transparent (pass-through) data to a device channel and shows the replies.
    /// Closes when CloseTransparentDataWindowEvent is published.
    /// </summary>
    public partial class TransparentDataView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _closeToken;

        public TransparentDataView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = _eventAggregator.GetEvent<CloseTransparentDataWindowEvent>().Subscribe(p => Close(), ThreadOption.UIThread, true);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseTransparentDataWindowEvent>().Unsubscribe(_closeToken);
        }
    }
}
