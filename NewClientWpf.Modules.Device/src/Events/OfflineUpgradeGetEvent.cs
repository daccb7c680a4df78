using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Result of reading a device's offline upgrade task: 1 with the task and its file in Data, 2 failure, 3 done.
    /// </summary>
    public class OfflineUpgradeGetEvent : PubSubEvent<OfflineUpgradeEventData>
    {
    }
}
