using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A polling group stopped; the polling list updates its menu.
    /// </summary>
    public class RefreshPollingListMenu : PubSubEvent<PollingGroupModel>
    {
    }
}
