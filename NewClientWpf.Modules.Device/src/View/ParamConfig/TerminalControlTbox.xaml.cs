using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.ParamConfig;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.View.ParamConfig
{
    /// <summary>
    /// Terminal control of a T-BOX device (device types 13 and 14). One such window is open at a
    /// time: opening one closes the others.
    /// </summary>
    public partial class TerminalControlTbox : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _closeToken;

        public TerminalControlTbox(string devId)
        {
            InitializeComponent();
            DataContext = new TerminalControlTboxViewModel(devId);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<TerminalControlTboxCloseEvent>().Publish(devId);
            _closeToken = _eventAggregator.GetEvent<TerminalControlTboxCloseEvent>().Subscribe(p => Close(), ThreadOption.UIThread, true);
            Closed += (s, e) => _eventAggregator.GetEvent<TerminalControlTboxCloseEvent>().Unsubscribe(_closeToken);
        }
    }
}
