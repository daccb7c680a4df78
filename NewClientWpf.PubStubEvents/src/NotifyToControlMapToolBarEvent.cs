using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Shows (true) or hides the map toolbar.
    /// </summary>
    public class NotifyToControlMapToolBarEvent : PubSubEvent<bool>
    {
    }
}
