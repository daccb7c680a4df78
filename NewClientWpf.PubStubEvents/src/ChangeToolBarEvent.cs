using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Changes the state of map toolbar items.
    /// </summary>
    public class ChangeToolBarEvent : PubSubEvent<ShowToolBarEventParam>
    {
    }
}
