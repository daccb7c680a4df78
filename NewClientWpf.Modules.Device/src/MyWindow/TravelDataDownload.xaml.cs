using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Driving recorder parameters sent down to one device. Device type 12 (JT/T 808-2019) takes
    /// the 2019 parameters, the others the older ones, as the tree's other 2019 dialogs do; the
    /// cancel of either view model closes the window.
    /// </summary>
    public partial class TravelDataDownload : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public TravelDataDownload(string devId)
        {
            InitializeComponent();
            var dev = DeviceManager.Instance.GetDevice(devId);
            DataContext = dev != null && dev.DevType == (int)DevTypes.AtsCar
                ? (object)new TravelDataDownloadJt2019ViewModel(devId)
                : new TravelDataDownloadViewModel(devId);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseJt808TravelDataDownloadWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += (s, e) =>
            {
                _eventAggregator.GetEvent<CloseJt808TravelDataDownloadWindowEvent>().Unsubscribe(OnCloseWindow);
                _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Unsubscribe(OnCloseWindow);
            };
        }

        private void OnCloseWindow(string obj)
        {
            Close();
        }
    }
}
