using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Stops the animation of the alarm tab of the monitor.
    /// </summary>
    public class StopPlayAlarmAnimationEvent : PubSubEvent<string>
    {
    }
}
