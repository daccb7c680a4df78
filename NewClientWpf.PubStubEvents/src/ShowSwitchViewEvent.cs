using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Shows the switch view.
    /// </summary>
    public class ShowSwitchViewEvent : PubSubEvent<bool>
    {
    }
}
