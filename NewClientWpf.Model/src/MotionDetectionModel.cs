namespace NewClientWpf.Model
{
    /// <summary>
    /// Motion detection settings of a channel: enable flag, sensitivity and the mask of watched
    /// cells.
    /// </summary>
    public class MotionDetectionModel
    {
        public string Enable { get; set; }
        public string Sensitive { get; set; }
        public int[] MotionMask { get; set; }
    }
}
