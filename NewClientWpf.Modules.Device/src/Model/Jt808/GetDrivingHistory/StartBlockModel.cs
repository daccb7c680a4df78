namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
    /// <summary>
    /// Start block of a driving recorder (VDR) data file: vehicle, file and product description,
    /// each kept as the text the device reports.
    /// </summary>
    public class StartBlockModel
    {
        public string PlateNo { get; set; }
        public string PlateType { get; set; }
        public string VinCode { get; set; }
        public string PulseFactor { get; set; }
        public string InstallTime { get; set; }
        public string ReginTitle { get; set; }
        public string FileName { get; set; }
        public string FileCreateTime { get; set; }
        public string FileSize { get; set; }
        public string FileDesc { get; set; }
        public string MfShortName { get; set; }
        public string PmShortName { get; set; }
        public string ProductSn { get; set; }
        public string MfName { get; set; }
        public string ProductModel { get; set; }
        public string ProductDate { get; set; }
    }
}
