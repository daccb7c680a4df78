using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Resets the background of the snapshot tab of the monitor.
    /// </summary>
    public class ResetSnapshotBackgroundEvent : PubSubEvent<string>
    {
    }
}
