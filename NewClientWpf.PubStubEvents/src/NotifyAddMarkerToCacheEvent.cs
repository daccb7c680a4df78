using NewClientWpf.Model.JsonModel;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A marker to be added to the map's marker cache.
    /// </summary>
    public class NotifyAddMarkerToCacheEvent : PubSubEvent<MarkerJsonModel>
    {
    }
}
