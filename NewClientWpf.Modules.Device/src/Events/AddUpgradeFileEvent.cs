using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Progress and result of an upgrade file upload to the server.
    /// </summary>
    public class AddUpgradeFileEvent : PubSubEvent<AddUpgradeFileEventData>
    {
    }
}
