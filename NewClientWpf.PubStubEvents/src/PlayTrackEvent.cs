using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Track playback started.
    /// </summary>
    public class PlayTrackEvent : PubSubEvent<string>
    {
    }
}
