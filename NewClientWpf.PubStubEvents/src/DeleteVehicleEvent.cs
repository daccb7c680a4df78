using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Ids of vehicles to be removed from the map.
    /// </summary>
    public class DeleteVehicleEvent : PubSubEvent<List<int>>
    {
    }
}
