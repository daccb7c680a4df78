using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Checks a vehicle of a statistics list in the device tree.
    /// </summary>
    public class CheckSearchVehicleEvent : PubSubEvent<CheckedSearchVehicleModel>
    {
    }
}
