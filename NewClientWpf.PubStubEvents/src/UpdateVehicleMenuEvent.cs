using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A vehicle that came online; its map menu is updated.
    /// </summary>
    public class UpdateVehicleMenuEvent : PubSubEvent<DeviceModel>
    {
    }
}
