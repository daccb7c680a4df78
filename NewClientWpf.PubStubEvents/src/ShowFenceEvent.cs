using NewClientWpf.Model.JsonModel;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A marker to be shown on the map.
    /// </summary>
    public class ShowFenceEvent : PubSubEvent<MarkerJsonModel>
    {
    }
}
