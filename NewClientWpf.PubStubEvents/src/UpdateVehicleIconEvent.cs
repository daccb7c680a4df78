using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A vehicle whose icon on the map changed.
    /// </summary>
    public class UpdateVehicleIconEvent : PubSubEvent<DeviceModel>
    {
    }
}
