using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Modules.Video.Manage;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Video.ViewModel
{
    /// <summary>
    /// The sound volume of the live video windows (0 to 100): it starts at the stored volume, and
    /// a change goes out as VideoVolumeChangedEvent, which stores it and sets it on every window.
    /// </summary>
    public class VoiceViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private int _volume;

        public VoiceViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _volume = VideoTabManager.Instance.VideoVoiceVolume;
        }

        public int Volume
        {
            get => _volume;
            set
            {
                if (Set(() => Volume, ref _volume, value))
                {
                    _eventAggregator.GetEvent<VideoVolumeChangedEvent>().Publish(value);
                }
            }
        }
    }
}
