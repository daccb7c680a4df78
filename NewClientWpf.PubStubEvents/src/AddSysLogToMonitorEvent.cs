using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A system event (time and text) to be listed in the system event monitor.
    /// </summary>
    public class AddSysLogToMonitorEvent : PubSubEvent<EventLogModel>
    {
    }
}
