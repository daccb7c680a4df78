namespace NewClientWpf.Model
{
    /// <summary>
    /// Device information as read from the server (GPSDEVDevInfo_S); DeviceManager copies it into
    /// the DeviceModel of the same device.
    /// </summary>
    public class GpsDevDevinfoModel
    {
        public int Id { get; set; }
        public string DevId { get; set; }
        public string DevName { get; set; }
        public int DevType { get; set; }
        public int GroupId { get; set; }
        public int Online { get; set; }
        public int DevIcon { get; set; }
        public int ChannelNum { get; set; }
        public string[] ChannelNames { get; set; }
        public int IoInNum { get; set; }
        public string[] IoInNames { get; set; }
        public string[] IoInExtents { get; set; }
        public int TempSensorNum { get; set; }
        public string[] TempSensorNames { get; set; }
        public string SimCard { get; set; }
        public string DriverName { get; set; }
        public string DriverTel { get; set; }
        public string VehiBrand { get; set; }
        public string VehiCompany { get; set; }
        public string VehiType { get; set; }
        public string VehiUse { get; set; }
        public int PeripheralProtocol { get; set; }
        public uint UiModule { get; set; }
        public int PayEnable { get; set; }
        public int PayPeriod { get; set; }
        public int PayMonth { get; set; }
        public int PayDelayDay { get; set; }
        public uint PayBegin { get; set; }
        public uint Due_date { get; set; }
    }
}
