using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Releases the map callback that waits while a marker dialog is open.
    /// </summary>
    public class StopBlockMapCallbackEvent : PubSubEvent<bool>
    {
    }
}
