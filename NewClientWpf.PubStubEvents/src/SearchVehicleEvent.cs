using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Name of a vehicle to be searched in the device tree.
    /// </summary>
    public class SearchVehicleEvent : PubSubEvent<string>
    {
    }
}
