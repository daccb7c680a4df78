using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Result of deleting an offline upgrade task: 1 success.
    /// </summary>
    public class OfflineUpgradeDelEvent : PubSubEvent<int>
    {
    }
}
