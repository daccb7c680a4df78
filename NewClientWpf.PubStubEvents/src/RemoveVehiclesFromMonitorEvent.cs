using NewClientWpf.Model;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Vehicles to be removed from the GPS monitor list.
    /// </summary>
    public class RemoveVehiclesFromMonitorEvent : PubSubEvent<List<VehicleNode>>
    {
    }
}
