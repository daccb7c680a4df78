using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// The area search finished (true) or started (false); the search windows show or hide their busy state.
    /// </summary>
    public class SearchCompletedEvent : PubSubEvent<bool>
    {
    }
}
