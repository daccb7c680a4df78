using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Starts the polling of a group in the video view.
    /// </summary>
    public class OpenPollingListEvent : PubSubEvent<PollingGroupModel>
    {
    }
}
