using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A T-BOX parameter query, setting or control reply.
    /// </summary>
    public class ReceivedTboxParamsEvent : PubSubEvent<ReceivedTboxParamEventParam>
    {
    }
}
