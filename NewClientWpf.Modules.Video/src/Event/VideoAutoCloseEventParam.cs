namespace NewClientWpf.Modules.Video.Event
{
    /// <summary>
    /// The device and channel whose live video was closed by itself.
    /// </summary>
    public class VideoAutoCloseEventParam
    {
        public string DevId { get; set; }
        public int Channel { get; set; }
    }
}
