using System;
using System.Collections.Generic;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A run of track points of one segment type, drawn in one colour.
    /// </summary>
    public class TrackSegmentModel
    {
        public int SegmentType { get; set; }
        public int SegmentId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string TrackColor { get; set; }
        public List<TrackModel> TrackPoints { get; set; } = new List<TrackModel>();
    }
}
