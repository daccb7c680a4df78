using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Starts the animation of the passenger flow tab of the monitor.
    /// </summary>
    public class PlayPassengerAnimationEvent : PubSubEvent<string>
    {
    }
}
