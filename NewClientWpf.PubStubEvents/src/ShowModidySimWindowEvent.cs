using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the SIM modification dialog.
    /// </summary>
    public class ShowModidySimWindowEvent : PubSubEvent<string>
    {
    }
}
