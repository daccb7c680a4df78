using NetworkCommonLib.Models;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// New positions and states of vehicles on the map.
    /// </summary>
    public class UpdateVehiclesEvent : PubSubEvent<List<UpdateVehicleJsonParam>>
    {
    }
}
