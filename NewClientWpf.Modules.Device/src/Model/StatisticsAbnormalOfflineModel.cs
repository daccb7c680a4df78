namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// An abnormal-offline statistics row: the vehicle row and how often it went offline in the
    /// queried range.
    /// </summary>
    public class StatisticsAbnormalOfflineModel : StatisticsAlarmModel
    {
        public int OfflineTimes { get; set; }
    }
}
