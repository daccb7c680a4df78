using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Up to two phone book contacts written to one device; the view model's cancel closes the
    /// window through CloseJt808SetTelBookWindowEvent.
    /// </summary>
    public partial class SetTelBook : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public SetTelBook(string devId)
        {
            InitializeComponent();
            DataContext = new SetTelBookViewModel(devId);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseJt808SetTelBookWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseJt808SetTelBookWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(string obj)
        {
            Close();
        }
    }
}
