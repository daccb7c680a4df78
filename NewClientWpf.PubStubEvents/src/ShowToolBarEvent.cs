using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Shows or hides map toolbar items.
    /// </summary>
    public class ShowToolBarEvent : PubSubEvent<ShowToolBarEventParam>
    {
    }
}
