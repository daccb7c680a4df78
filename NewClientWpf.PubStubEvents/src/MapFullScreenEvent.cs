using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Shows the map full screen (true) or restores it.
    /// </summary>
    public class MapFullScreenEvent : PubSubEvent<bool>
    {
    }
}
