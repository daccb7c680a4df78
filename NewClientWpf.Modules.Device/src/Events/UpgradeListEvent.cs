using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// One upgrade file of the server's list (ResultCode 1), or the end or failure of the query.
    /// </summary>
    public class UpgradeListEvent : PubSubEvent<UpgradeListEventData>
    {
    }
}
