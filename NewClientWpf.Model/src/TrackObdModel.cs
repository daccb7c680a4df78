using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// One OBD record of a track's time range, matched to the track points by ReportTime.
    /// </summary>
    public class TrackObdModel
    {
        public int Index { get; set; }
        public string PlateNo { get; set; }
        public DateTime ReportTime { get; set; }
        public string ObdData { get; set; }
    }
}
