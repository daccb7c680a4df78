using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the add-marker dialog; the payload is the dialog's view model.
    /// </summary>
    public class PopupAddMarkerEvent : PubSubEvent<object>
    {
    }
}
