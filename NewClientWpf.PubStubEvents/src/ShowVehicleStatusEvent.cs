using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The vehicle whose status the status panel shows.
    /// </summary>
    public class ShowVehicleStatusEvent : PubSubEvent<DeviceModel>
    {
    }
}
