/*
 * Plain value structs pair a device id with a channel index, and a second count with a start time.
 */
using System;

namespace NewClientWpf.Util
{
    /// <summary>
    /// 用于存储录像和回放开始时间，这样界面显示才能知道哪个需要暂停哪个需要继续
    /// </summary>
    public struct RecordKey
    {
        public string DevId;
        public int ChannelIndex;
    }

    public struct RecordValue
    {
        public int Seconds;
        public DateTime StartTime;
    }
}
