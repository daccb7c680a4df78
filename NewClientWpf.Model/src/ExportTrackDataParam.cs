using System;
using System.Collections.Generic;

namespace NewClientWpf.Model
{
    /// <summary>
    /// The track points of a device to export, with the time range chosen.
    /// </summary>
    public class ExportTrackDataParam
    {
        public string DevId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public List<TrackModel> TrackPoints { get; set; }
    }
}
