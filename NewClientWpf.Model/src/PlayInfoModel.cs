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

        /// <summary>
        /// The same device, channel and stream: a window playing it is the window asked for,
        /// whatever the play type or the way it was opened.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is PlayInfoModel other && DevID == other.DevID && Channel == other.Channel && SteamMode == other.SteamMode;
        }

        public override int GetHashCode()
        {
            return ((DevID?.GetHashCode() ?? 0) * 31 + Channel) * 31 + SteamMode;
        }
    }
}
