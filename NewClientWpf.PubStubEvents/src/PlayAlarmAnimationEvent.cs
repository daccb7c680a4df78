using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Starts the animation of the alarm tab of the monitor.
    /// </summary>
    public class PlayAlarmAnimationEvent : PubSubEvent<string>
    {
    }
}
