using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Selects the given node in the group configuration tree.
    /// </summary>
    public class GroupConfigSelectEvent : PubSubEvent<PollingGroupModel>
    {
    }
}
