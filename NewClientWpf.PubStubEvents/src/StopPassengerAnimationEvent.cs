using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Stops the animation of the passenger flow tab of the monitor.
    /// </summary>
    public class StopPassengerAnimationEvent : PubSubEvent<string>
    {
    }
}
