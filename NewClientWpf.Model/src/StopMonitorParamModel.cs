namespace NewClientWpf.Model
{
    /// <summary>
    /// A device channel whose live video is stopped or restarted.
    /// </summary>
    public class StopMonitorParamModel
    {
        public string DevId { get; set; }
        public int ChIdx { get; set; }
    }
}
