using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the add-marker dialog.
    /// </summary>
    public class CloseAddMarkerEvent : PubSubEvent<string>
    {
    }
}
