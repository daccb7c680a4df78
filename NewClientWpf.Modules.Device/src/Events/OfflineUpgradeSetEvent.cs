using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Result of setting an offline upgrade task: 2 failure, 3 success.
    /// </summary>
    public class OfflineUpgradeSetEvent : PubSubEvent<int>
    {
    }
}
