using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The main window closes; published after ClosingShellEvent.
    /// </summary>
    public class CloseShellEvent : PubSubEvent<bool>
    {
    }
}
