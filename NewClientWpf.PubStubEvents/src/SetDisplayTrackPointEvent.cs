using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Shows or hides the points of the track.
    /// </summary>
    public class SetDisplayTrackPointEvent : PubSubEvent<bool>
    {
    }
}
