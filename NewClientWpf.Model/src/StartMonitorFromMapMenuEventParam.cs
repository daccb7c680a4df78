namespace NewClientWpf.Model
{
    /// <summary>
    /// Asks to preview a device channel, from the map menu.
    /// </summary>
    public class StartMonitorFromMapMenuEventParam
    {
        public string DevId { get; set; }
        public int ChannelIndex { get; set; }
    }
}
