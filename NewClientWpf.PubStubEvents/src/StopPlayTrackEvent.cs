using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Stops track playback on the map.
    /// </summary>
    public class StopPlayTrackEvent : PubSubEvent<string>
    {
    }
}
