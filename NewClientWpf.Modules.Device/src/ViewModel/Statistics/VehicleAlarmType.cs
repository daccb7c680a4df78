using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    /// <summary>
    /// JT/T 808 alarm types the statistics look up among a vehicle's alarms.
    /// </summary>
    public enum VehicleAlarmType
    {
        VideoLose = Jt808AlarmTypeIndex.Jt808_VIDEO_LOST
    }
}
