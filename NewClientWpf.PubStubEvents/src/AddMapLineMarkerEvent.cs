using NewClientWpf.Model.JsonModel;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A line marker built from the searched track, to be drawn on the map.
    /// </summary>
    public class AddMapLineMarkerEvent : PubSubEvent<MarkerJsonModel>
    {
    }
}
