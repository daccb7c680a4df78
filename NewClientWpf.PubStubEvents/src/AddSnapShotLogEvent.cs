using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A snapshot result to be listed in the snapshot monitor.
    /// </summary>
    public class AddSnapShotLogEvent : PubSubEvent<SnapshotEventModel>
    {
    }
}
