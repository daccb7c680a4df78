using NetworkCommonLib.Models;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// New position and state of a vehicle on the map.
    /// </summary>
    public class UpdateVehicleEvent : PubSubEvent<UpdateVehicleJsonParam>
    {
    }
}
