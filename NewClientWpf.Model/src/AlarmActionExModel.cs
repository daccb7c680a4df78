using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// The linkage of one alarm type of a device: what to do when it happens (video, snapshot,
    /// audio, map lock, talk-back) and when the rule is in force. cSetBit holds the enable flags as
    /// the device stores them.
    /// </summary>
    public class AlarmActionExModel
    {
        public string DevId { get; set; }
        public int AlarmType { get; set; }
        /// <summary>The alarm type ids, separated by commas.</summary>
        public string AlarmTypeEx { get; set; }
        public bool VideoEnable { get; set; }
        public bool AlarmVideoAutoCloseEnable { get; set; }
        public bool SnapshotEnable { get; set; }
        public bool AudioAlarmEnable { get; set; }
        public bool AlarmLinkVideoEnable { get; set; }
        public bool MapLockEnable { get; set; }
        public bool TalkBack { get; set; }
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
