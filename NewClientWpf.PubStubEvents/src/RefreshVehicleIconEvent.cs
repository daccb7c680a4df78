using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A vehicle icon changed.
    /// </summary>
    public class RefreshVehicleIconEvent : PubSubEvent<RefreshVehicleIconEventParam>
    {
    }
}
