using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The vehicles of the user finished loading.
    /// </summary>
    public class VehicleLoadedFinishedEvent : PubSubEvent<string>
    {
    }
}
