using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Takes a snapshot of a device channel.
    /// </summary>
    public class SnapShotEvent : PubSubEvent<SnapShotParamModel>
    {
    }
}
