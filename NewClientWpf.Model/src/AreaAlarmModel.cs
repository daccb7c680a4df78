namespace NewClientWpf.Model
{
    /// <summary>
    /// An area (fence) alarm notice of a device. IsEntering and IsBegin are -1 when unknown.
    /// </summary>
    public class AreaAlarmModel
    {
        public string DevIDNO { get; set; }
        public string PlateIdNo { get; set; }
        public string AlarmTime { get; set; }
        public string AlarmType { get; set; }
        public int iAlarmType { get; set; }
        public string FenceType { get; set; }
        public string FenceName { get; set; }
        /// <summary>1 leaving, 0 entering, -1 unknown.</summary>
        public int IsEntering { get; set; }
        /// <summary>1 alarm start, 0 alarm end, -1 unknown.</summary>
        public int IsBegin { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
    }
}
