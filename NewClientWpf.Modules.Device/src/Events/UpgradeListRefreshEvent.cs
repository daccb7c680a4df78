using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// The server's upgrade file list changed; the upgrade list reloads it.
    /// </summary>
    public class UpgradeListRefreshEvent : PubSubEvent<int>
    {
    }
}
