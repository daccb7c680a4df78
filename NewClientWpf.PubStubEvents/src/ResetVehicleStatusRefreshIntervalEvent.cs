using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// New refresh interval of the vehicle status, in seconds.
    /// </summary>
    public class ResetVehicleStatusRefreshIntervalEvent : PubSubEvent<int>
    {
    }
}
