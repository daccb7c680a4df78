using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Track playback reached the end.
    /// </summary>
    public class FinishPlayTrackEvent : PubSubEvent<string>
    {
    }
}
