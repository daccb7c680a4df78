using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Starts the animation of the snapshot tab of the monitor.
    /// </summary>
    public class PlaySnapshotAnimationEvent : PubSubEvent<string>
    {
    }
}
