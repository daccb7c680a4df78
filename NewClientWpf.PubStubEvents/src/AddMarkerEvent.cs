using NewClientWpf.Model.JsonModel;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// An area drawn on the map, with the zoom level it was drawn at, for which a marker is to be added.
    /// </summary>
    public class AddMarkerEvent : PubSubEvent<MarkerJsonModel>
    {
    }
}
