namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// One driving recorder file a device has uploaded, as the history query lists it.
    /// </summary>
    public class DrivingRecorderCollectHistoryModel
    {
        public int Index { get; set; }
        public string FileType { get; set; }
        public string Time { get; set; }
        public long FileSize { get; set; }
        public string FileUrl { get; set; }
    }
}
