namespace NewClientWpf.Model
{
    /// <summary>
    /// A device channel to take snapshots of, and how many at what interval.
    /// </summary>
    public class SnapShotParamModel
    {
        public string DevId { get; set; }
        public string DevName { get; set; }
        public int ChannelIndex { get; set; }
        public string ChannelName { get; set; }
        public bool IsJtDev { get; set; }
        public int SnapshotNum { get; set; }
        /// <summary>Seconds.</summary>
        public int SnapshotInterval { get; set; }
    }
}
