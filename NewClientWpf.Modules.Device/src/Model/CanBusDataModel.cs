namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// One row of an uploaded CAN bus batch, decoded for display.
    /// </summary>
    public class CanBusDataModel
    {
        public int Index { get; set; }
        public string CanChn { get; set; }
        public string CanFrameType { get; set; }
        public string CanDataCollectType { get; set; }
        public uint CanBusId { get; set; }
        public string CanData { get; set; }
    }
}
