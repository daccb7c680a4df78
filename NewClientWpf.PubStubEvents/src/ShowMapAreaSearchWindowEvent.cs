using NetworkCommonLib;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the vehicle search of a map area drawn by the user.
    /// </summary>
    public class ShowMapAreaSearchWindowEvent : PubSubEvent<MapRectangleModel>
    {
    }
}
