using NetworkCommonLib.Models;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Position of the vehicle of the played record, to be shown on the record map.
    /// </summary>
    public class RecordUpdateVehiclesEvent : PubSubEvent<UpdateVehicleJsonParam>
    {
    }
}
