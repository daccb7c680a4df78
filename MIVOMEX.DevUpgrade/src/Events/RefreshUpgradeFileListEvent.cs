using Prism.Events;

namespace MIVOMEX.DevUpgrade.Events
{
    /// <summary>
    /// Reloads the upgrade file list, e.g. after an upload.
    /// </summary>
    public class RefreshUpgradeFileListEvent : PubSubEvent<string>
    {
    }
}
