namespace NewClientWpf.Model
{
    /// <summary>
    /// Moves a video from one window to another.
    /// </summary>
    public class VideoChangeIndexModel
    {
        public int StartIndex { get; set; }
        public int TargetIndex { get; set; }
    }
}
