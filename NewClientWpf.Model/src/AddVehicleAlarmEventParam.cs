namespace NewClientWpf.Model
{
    /// <summary>
    /// An alarm to add to the alarm monitor list.
    /// </summary>
    public class AddVehicleAlarmEventParam
    {
        public uint AlarmId { get; set; }
        public uint AlarmSn { get; set; }
        public string AlarmGuid { get; set; }
        public string DevId { get; set; }
        public string DevName { get; set; }
        public int MainType { get; set; }
        public string AlarmType { get; set; }
        public int DevAlarmType { get; set; }
        public string AlarmContent { get; set; }
        public string AlarmTime { get; set; }
        public bool IsStart { get; set; }
        public int flag { get; set; }
        public bool IsJtDevAlarm { get; set; }
        public bool IsActiveSafeAlarm { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Lat_lng { get; set; }
        public string Location { get; set; }
        /// <summary>Attachment address of the alarm.</summary>
        public string url { get; set; }
    }
}
