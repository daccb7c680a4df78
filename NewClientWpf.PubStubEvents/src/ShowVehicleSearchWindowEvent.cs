using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the vehicle search dialog for the search box with the given identity.
    /// </summary>
    public class ShowVehicleSearchWindowEvent : PubSubEvent<string>
    {
    }
}
