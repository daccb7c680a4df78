using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Util
{
    /// <summary>
    /// JT/T 808 alarm types by which the status-bar statistics look up a vehicle's alarms (the
    /// alarm manager keeps a JT/T 808 device's alarms under these type numbers).
    /// </summary>
    public enum JT808_ALARM_TYPES
    {
        JT808_ALARM_TYPE_VIDEOLOSS = Jt808AlarmTypeIndex.Jt808_VIDEO_LOST,
        JT808_ALARM_TYPE_STORAGE = Jt808AlarmTypeIndex.Jt808_STORAGE_ERR
    }
}
