using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The main window is maximized.
    /// </summary>
    public class MaxShellEvent : PubSubEvent<bool>
    {
    }
}
