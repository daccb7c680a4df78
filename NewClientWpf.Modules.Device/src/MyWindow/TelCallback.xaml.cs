using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Call-back or listening call of one device to a number; the view model's cancel closes the window
    /// through CloseJt808TelCallbackWindowEvent.
    /// </summary>
    public partial class TelCallback : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public TelCallback(string devId)
        {
            InitializeComponent();
            DataContext = new TelCallbackViewModel(devId);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseJt808TelCallbackWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseJt808TelCallbackWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(string obj)
        {
            Close();
        }
    }
}
