using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Shows (1) or hides (0) the vehicle direction on the track.
    /// </summary>
    public class SetVehicleDirectionOnTrackEvent : PubSubEvent<int>
    {
    }
}
