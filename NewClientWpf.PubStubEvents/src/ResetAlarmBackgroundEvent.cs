using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Resets the background of the alarm tab of the monitor.
    /// </summary>
    public class ResetAlarmBackgroundEvent : PubSubEvent<string>
    {
    }
}
