using NewClientWpf.Model;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Segments of the searched track, to be drawn on the map.
    /// </summary>
    public class DrawTrackSegmentsEvent : PubSubEvent<List<TrackSegmentModel>>
    {
    }
}
