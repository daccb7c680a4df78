using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Starts or stops monitoring a channel.
    /// </summary>
    public class StartMonitorEvent : PubSubEvent<StartMonitorEventParam>
    {
    }
}
