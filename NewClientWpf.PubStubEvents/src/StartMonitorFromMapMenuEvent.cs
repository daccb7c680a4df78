using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Starts monitoring a channel from the map menu.
    /// </summary>
    public class StartMonitorFromMapMenuEvent : PubSubEvent<StartMonitorFromMapMenuEventParam>
    {
    }
}
