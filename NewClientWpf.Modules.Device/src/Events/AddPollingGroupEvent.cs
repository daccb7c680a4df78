using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// A polling group was added in the add dialog; the polling list takes it in.
    /// </summary>
    public class AddPollingGroupEvent : PubSubEvent<PollingGroupModel>
    {
    }
}
