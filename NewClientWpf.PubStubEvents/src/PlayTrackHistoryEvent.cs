using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Path of a saved track file to be played.
    /// </summary>
    public class PlayTrackHistoryEvent : PubSubEvent<string>
    {
    }
}
