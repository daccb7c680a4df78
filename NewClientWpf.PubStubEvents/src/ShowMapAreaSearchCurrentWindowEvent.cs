using NetworkCommonLib;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the vehicle search of the map area currently shown.
    /// </summary>
    public class ShowMapAreaSearchCurrentWindowEvent : PubSubEvent<MapRectangleModel>
    {
    }
}
