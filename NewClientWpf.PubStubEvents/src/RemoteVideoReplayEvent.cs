using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Searches the records of a vehicle and time range for replay.
    /// </summary>
    public class RemoteVideoReplayEvent : PubSubEvent<RemoteVideoReplayEventParam>
    {
    }
}
