using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The vehicle to be centred and selected on the map.
    /// </summary>
    public class SetCurrentVehicleEvent : PubSubEvent<DeviceModel>
    {
    }
}
