namespace NewClientWpf.Model
{
    /// <summary>
    /// Asks for the transparent data window of a device channel.
    /// </summary>
    public class TransparentDataEventParam
    {
        public string DevId { get; set; }
        public string DevName { get; set; }
        public int ChannelIndex { get; set; }
    }
}
