using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The main window is about to close; subscribers release their resources.
    /// </summary>
    public class ClosingShellEvent : PubSubEvent<bool>
    {
    }
}
