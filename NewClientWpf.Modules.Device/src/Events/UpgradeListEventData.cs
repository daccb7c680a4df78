namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// One reply of the upgrade file list query: ResultCode 1 with a GPSOflFileInfo_S in data,
    /// other codes end the query or report its failure.
    /// </summary>
    public class UpgradeListEventData
    {
        public int ResultCode { get; set; }
        public object data { get; set; }
    }
}
