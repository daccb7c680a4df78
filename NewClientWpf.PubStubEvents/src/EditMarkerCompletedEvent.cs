using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The map finished editing a marker.
    /// </summary>
    public class EditMarkerCompletedEvent : PubSubEvent<EditMarkerCompletedEventParam>
    {
    }
}
