using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// New position of track playback, in percent of the track.
    /// </summary>
    public class AdjustPlayTrackPositionEvent : PubSubEvent<double>
    {
    }
}
