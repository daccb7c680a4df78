using NewClientWpf.Modules.Device.Model;
using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Asks the area search window for the addresses of one result row, under the given request id.
    /// </summary>
    public class AddRequestAddrDetailEvent : PubSubEvent<AddrRequestModel>
    {
    }
}
