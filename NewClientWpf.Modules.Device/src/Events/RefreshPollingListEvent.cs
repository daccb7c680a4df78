using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// The polling groups changed in the settings; the polling list reloads them.
    /// </summary>
    public class RefreshPollingListEvent : PubSubEvent<int>
    {
    }
}
