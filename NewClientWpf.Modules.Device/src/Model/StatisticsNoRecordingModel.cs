namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// A no-recording statistics row: the vehicle row and the not-recording text of its main and
    /// mirror disks (empty when that disk records).
    /// </summary>
    public class StatisticsNoRecordingModel : StatisticsAlarmModel
    {
        public string MainRecordState { get; set; }
        public string MirrorRecordState { get; set; }
    }
}
