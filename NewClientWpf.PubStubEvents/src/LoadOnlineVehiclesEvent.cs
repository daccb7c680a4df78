using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Asks the device tree to send the online vehicles to the map.
    /// </summary>
    public class LoadOnlineVehiclesEvent : PubSubEvent<string>
    {
    }
}
