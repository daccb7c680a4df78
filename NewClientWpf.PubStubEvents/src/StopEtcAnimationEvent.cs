using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Stops the animation of the ETC tab of the monitor.
    /// </summary>
    public class StopEtcAnimationEvent : PubSubEvent<string>
    {
    }
}
