namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// One row of a statistics list (alarm, offline, lost, ACC, arrears, disk, GPS, video loss):
    /// the vehicle, its group and its last position and status, as the statistics dialogs list
    /// and export them.
    /// </summary>
    public class StatisticsAlarmModel
    {
        public int Index { get; set; }
        public string DevId { get; set; }
        public string DevName { get; set; }
        public string Company { get; set; }
        public string GroupName { get; set; }
        public string GpsTime { get; set; }
        /// <summary>
        /// Last valid GPS time, listed by the invalid-GPS statistics.
        /// </summary>
        public string LastValidTime { get; set; }
        public string Location { get; set; }
        public string Spd { get; set; }
        public string AlarmInfo { get; set; }
        public string GpsStatus { get; set; }
        public string Remark { get; set; }
    }
}
