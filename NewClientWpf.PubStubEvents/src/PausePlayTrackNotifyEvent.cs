using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Asks the track screen to pause its playback.
    /// </summary>
    public class PausePlayTrackNotifyEvent : PubSubEvent<string>
    {
    }
}
