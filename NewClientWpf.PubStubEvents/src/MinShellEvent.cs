using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The main window is minimized.
    /// </summary>
    public class MinShellEvent : PubSubEvent<bool>
    {
    }
}
