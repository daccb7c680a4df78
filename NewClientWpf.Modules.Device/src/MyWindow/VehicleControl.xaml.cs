using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Oil circuit and door lock control of one device; the window closes on
    /// CloseJt808VehicleControlWindowEvent (cancel, or a 2019 device's reply).
    /// </summary>
    public partial class VehicleControl : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public VehicleControl(string devId)
        {
            InitializeComponent();
            DataContext = new VehicleControlViewModel(devId);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseJt808VehicleControlWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseJt808VehicleControlWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(string obj)
        {
            Close();
        }
    }
}
