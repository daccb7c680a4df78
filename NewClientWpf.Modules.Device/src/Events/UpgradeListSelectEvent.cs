using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// The upgrade file (an OfflineUpgradeFile) chosen in the upgrade list for an offline upgrade task.
    /// </summary>
    public class UpgradeListSelectEvent : PubSubEvent<object>
    {
    }
}
