namespace NewClientWpf.Model
{
    /// <summary>
    /// A command for the video windows and its parameter.
    /// </summary>
    public class VideoCmdModel
    {
        public VideoCmdEnum Cmd { get; set; }
        public object Parameter { get; set; }
    }
}
