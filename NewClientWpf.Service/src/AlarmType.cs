using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Service
{
    /// <summary>
    /// Alarm types the device manager and the disk statistics look for: the finished snapshot of
    /// a device's timed snapshot task, and the disk error (type 10), both for the JT/T 808 main
    /// disk and the local disk.
    /// </summary>
    public enum AlarmType
    {
        MDVR_TIMING_SNAPSHOT = DevAlarmType.GPS_ALARM_TYPE_DEV_SNAPSHOT_FINISH,
        ECMJT_JT_ALARM_MAINDISK_FAULT = DevAlarmType.GPS_ALARM_TYPE_DISK_ERROR,
        ALARM_LOCAL_DISK_ERR = DevAlarmType.GPS_ALARM_TYPE_DISK_ERROR
    }
}
