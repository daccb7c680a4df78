using NetworkCommonLib.Models;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A vehicle to be inserted on the map.
    /// </summary>
    public class InsertVehicleEvent : PubSubEvent<UpdateVehicleJsonParam>
    {
    }
}
