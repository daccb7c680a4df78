using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// The alarm linkage of one device and alarm type as saved to the local alarm action file.
    /// </summary>
    [Serializable]
    public class AlarmActionSerializeModel
    {
        public string DevId { get; set; }
        public string AlarmType { get; set; }
        public bool VideoEnable { get; set; }
        public bool AlarmVideoAutoCloseEnable { get; set; }
        public bool SnapshotEnable { get; set; }
        public bool AudioAlarmEnable { get; set; }
        public bool AlarmLinkVideoEnable { get; set; }
        public bool MapLockEnable { get; set; }
        public bool TalkBackEnable { get; set; }
        public int AlarmCount { get; set; }
        public short AlarmVideoCloseSecond { get; set; }
        public short RecordVideoSecond { get; set; }
        public string AlarmWav { get; set; }
        public int Channel { get; set; }
        public int RecordChannel { get; set; }
        public int SnapChannel { get; set; }
        public short SnapCount { get; set; }
        public short SnapTimeInterval { get; set; }
        public int StreamType { get; set; }
        public int cSetBit { get; set; }
        public int cSetBitEx { get; set; }
        public short sReserve1 { get; set; }
        public short sReserve2 { get; set; }
        public string Reserve { get; set; }
        public DateTime DefendStartTime { get; set; }
        public DateTime DefendEndTime { get; set; }
    }
}
