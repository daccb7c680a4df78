using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Clears the track shown on the map and in the track lists.
    /// </summary>
    public class ClearTrackDataEvent : PubSubEvent<string>
    {
    }
}
