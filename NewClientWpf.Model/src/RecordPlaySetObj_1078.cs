using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Settings of a remote playback: time range, seconds into the file, type and speed.
    /// </summary>
    public class RecordPlaySetObj_1078
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int StartSec { get; set; }
        public int EndSec { get; set; }
        public int PlayBackType { get; set; }
        public int PlaySpeed { get; set; }
    }
}
