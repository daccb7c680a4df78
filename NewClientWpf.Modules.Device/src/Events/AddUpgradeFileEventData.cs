namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Upload of an upgrade file: ResultCode 1 failed (Message tells why), 2 done, 3 progress
    /// (Persent, 0 to 100).
    /// </summary>
    public class AddUpgradeFileEventData
    {
        public int ResultCode { get; set; }
        public string Message { get; set; }
        public int Persent { get; set; }
    }
}
