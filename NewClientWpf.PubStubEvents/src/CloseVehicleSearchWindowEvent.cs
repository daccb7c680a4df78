using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the vehicle search dialog.
    /// </summary>
    public class CloseVehicleSearchWindowEvent : PubSubEvent<string>
    {
    }
}
