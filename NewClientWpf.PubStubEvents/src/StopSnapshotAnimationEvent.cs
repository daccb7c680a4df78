using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Stops the animation of the snapshot tab of the monitor.
    /// </summary>
    public class StopSnapshotAnimationEvent : PubSubEvent<string>
    {
    }
}
