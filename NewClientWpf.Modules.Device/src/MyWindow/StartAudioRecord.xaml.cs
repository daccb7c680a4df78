using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// Starts or stops the audio recording of one device; the view model's cancel closes the window
    /// through CloseJt808StartAudioRecordWindowEvent.
    /// </summary>
    public partial class StartAudioRecord : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public StartAudioRecord(string devId)
        {
            InitializeComponent();
            DataContext = new StartAudioRecordViewModel(devId);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseJt808StartAudioRecordWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseJt808StartAudioRecordWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(string obj)
        {
            Close();
        }
    }
}
