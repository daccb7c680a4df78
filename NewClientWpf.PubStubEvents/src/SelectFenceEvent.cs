using NewClientWpf.Model.JsonModel;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A marker to be selected on the map.
    /// </summary>
    public class SelectFenceEvent : PubSubEvent<MarkerJsonModel>
    {
    }
}
