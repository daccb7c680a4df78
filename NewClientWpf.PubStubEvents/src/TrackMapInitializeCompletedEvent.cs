using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The track map finished loading (true) or failed to load.
    /// </summary>
    public class TrackMapInitializeCompletedEvent : PubSubEvent<bool>
    {
    }
}
