using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Starts the animation of the ETC tab of the monitor.
    /// </summary>
    public class PlayEtcAnimationEvent : PubSubEvent<string>
    {
    }
}
