using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Closes the fence area search window.
    /// </summary>
    public class CloseFenceAreaSearchWindowEvent : PubSubEvent
    {
    }
}
