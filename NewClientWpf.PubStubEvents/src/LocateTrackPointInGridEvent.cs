using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Index of a track point to be selected in the track grid.
    /// </summary>
    public class LocateTrackPointInGridEvent : PubSubEvent<int>
    {
    }
}
