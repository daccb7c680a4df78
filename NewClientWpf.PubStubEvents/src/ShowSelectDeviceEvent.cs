using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the device selection dialog.
    /// </summary>
    public class ShowSelectDeviceEvent : PubSubEvent<ShowSelectDeviceEventParam>
    {
    }
}
