using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// The platform's RSA public key (e, n) sent to one device; the view model's cancel closes the
    /// window through CloseJt808PlatformRSAWindowEvent.
    /// </summary>
    public partial class PlatformRSA : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public PlatformRSA(string devId)
        {
            InitializeComponent();
            DataContext = new PlatformRSAViewModel(devId);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseJt808PlatformRSAWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseJt808PlatformRSAWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(string obj)
        {
            Close();
        }
    }
}
