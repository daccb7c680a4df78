using NewClientWpf.Model;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Vehicles checked in the device tree, to be added to the GPS monitor list.
    /// </summary>
    public class AddVehiclesToMonitorEvent : PubSubEvent<List<VehicleNode>>
    {
    }
}
