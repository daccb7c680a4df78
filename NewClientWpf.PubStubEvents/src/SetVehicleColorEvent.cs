using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Sets the colour of a vehicle.
    /// </summary>
    public class SetVehicleColorEvent : PubSubEvent<SetVehicleColorEventParam>
    {
    }
}
