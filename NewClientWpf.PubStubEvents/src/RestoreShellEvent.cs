using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The main window is restored from maximized.
    /// </summary>
    public class RestoreShellEvent : PubSubEvent<bool>
    {
    }
}
