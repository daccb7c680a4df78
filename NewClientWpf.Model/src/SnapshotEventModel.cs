using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A snapshot taken, as listed in the snapshot log.
    /// </summary>
    public class SnapshotEventModel
    {
        public int Index { get; set; }
        public DateTime EventTime { get; set; }
        public string DevName { get; set; }
        public string ChannelName { get; set; }
        public string SnapshotType { get; set; }
        public string Status { get; set; }
        public string FilePath { get; set; }
        public bool IsFromSnapshotTask { get; set; }
    }
}
