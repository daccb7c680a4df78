using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the parameter setting dialog of a vehicle.
    /// </summary>
    public class ShowVehicleParamsSettingEvent : PubSubEvent<VehicleNode>
    {
    }
}
