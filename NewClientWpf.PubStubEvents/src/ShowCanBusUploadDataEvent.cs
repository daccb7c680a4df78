using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// JSON text of CAN bus data a device uploaded, to be shown in a dialog.
    /// </summary>
    public class ShowCanBusUploadDataEvent : PubSubEvent<string>
    {
    }
}
