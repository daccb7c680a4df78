using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the device selection dialog.
    /// </summary>
    public class CloseSelectDeviceEvent : PubSubEvent<string>
    {
    }
}
