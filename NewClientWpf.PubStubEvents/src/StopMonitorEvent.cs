using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The device and channel whose monitoring stopped.
    /// </summary>
    public class StopMonitorEvent : PubSubEvent<StopMonitorParamModel>
    {
    }
}
