using NetworkCommonLib.Models;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Vehicles to be inserted on the map.
    /// </summary>
    public class InsertVehiclesEvent : PubSubEvent<List<UpdateVehicleJsonParam>>
    {
    }
}
