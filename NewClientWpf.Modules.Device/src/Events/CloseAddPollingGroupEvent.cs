using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Closes the add-polling-group dialog.
    /// </summary>
    public class CloseAddPollingGroupEvent : PubSubEvent<int>
    {
    }
}
