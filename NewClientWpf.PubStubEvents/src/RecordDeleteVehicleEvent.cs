using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Id of a vehicle to be removed from the record map.
    /// </summary>
    public class RecordDeleteVehicleEvent : PubSubEvent<int>
    {
    }
}
