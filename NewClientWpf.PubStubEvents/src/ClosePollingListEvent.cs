using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Stops the polling of a group in the video view.
    /// </summary>
    public class ClosePollingListEvent : PubSubEvent<PollingGroupModel>
    {
    }
}
