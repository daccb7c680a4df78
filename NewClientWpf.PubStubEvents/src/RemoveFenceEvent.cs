using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Id of a marker to be removed from the map.
    /// </summary>
    public class RemoveFenceEvent : PubSubEvent<uint>
    {
    }
}
