using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the online upgrade dialog of a vehicle.
    /// </summary>
    public class ShowOnlineUpgradeWindowEvent : PubSubEvent<VehicleNode>
    {
    }
}
