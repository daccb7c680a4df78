using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A track point selected in the track grid.
    /// </summary>
    public class SelectTrackPointEvent : PubSubEvent<TrackModel>
    {
    }
}
