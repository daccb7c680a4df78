using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Closes the add-upgrade-file dialog after a successful upload.
    /// </summary>
    public class AddUpgradeCloseEvent : PubSubEvent<int>
    {
    }
}
