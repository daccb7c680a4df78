using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Shows or hides the parking and alarm points of the track.
    /// </summary>
    public class SetDisplayTrackParkingPointEvent : PubSubEvent<bool>
    {
    }
}
