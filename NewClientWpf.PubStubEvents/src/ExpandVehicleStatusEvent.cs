using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Expands the vehicle status panel when talkback or monitoring starts.
    /// </summary>
    public class ExpandVehicleStatusEvent : PubSubEvent<bool>
    {
    }
}
