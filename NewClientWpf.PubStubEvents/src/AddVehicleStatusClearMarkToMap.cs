using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Clears the vehicle status marks that the track screen put on the map.
    /// </summary>
    public class AddVehicleStatusClearMarkToMap : PubSubEvent<bool>
    {
    }
}
