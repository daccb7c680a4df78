using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Pauses track playback on the map.
    /// </summary>
    public class PausePlayTrackEvent : PubSubEvent<string>
    {
    }
}
