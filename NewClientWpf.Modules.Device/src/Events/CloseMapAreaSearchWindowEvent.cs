using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Closes the map area search window.
    /// </summary>
    public class CloseMapAreaSearchWindowEvent : PubSubEvent<int>
    {
    }
}
