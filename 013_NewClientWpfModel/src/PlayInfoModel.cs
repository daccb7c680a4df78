namespace NewClientWpf.Model
{
    /// <summary>
    /// What to play in a video window: device, channel, stream and how it was asked for.
    /// </summary>
    public class PlayInfoModel
    {
        public string DevID { get; set; }
        public int Channel { get; set; }
        /// <summary>0 main stream, 1 sub stream.</summary>
        public int SteamMode { get; set; }
        public int PlayType { get; set; }
        public bool Open { get; set; }
        public bool IsAlarmLink { get; set; }
        public bool IsDoubleClickGroup { get; set; }
        public long Ticks { get; set; }
    }
}
