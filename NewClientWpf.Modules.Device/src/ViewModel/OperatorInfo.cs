namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// One row of the fence operation record: who added, edited or deleted which fence on which device, and when.
    /// </summary>
    public class OperatorInfo
    {
        public string ID { get; set; }
        public string DevIDNO { get; set; }
        public string DevPlateNo { get; set; }
        public string FenceId { get; set; }
        public string FenceName { get; set; }
        public string FenceType { get; set; }
        public string OperatorType { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string UpdateTime { get; set; }
    }
}
