namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// One reply of the offline upgrade task query: ResultCode 1 with the task and its file in
    /// Data, 2 failed, 3 done.
    /// </summary>
    public class OfflineUpgradeEventData
    {
        public int ResultCode { get; set; }
        public object Data { get; set; }
    }
}
