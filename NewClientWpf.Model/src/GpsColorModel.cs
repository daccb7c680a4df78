namespace NewClientWpf.Model
{
    /// <summary>
    /// Video colour settings of a channel.
    /// </summary>
    public class GpsColorModel
    {
        public int Brightness { get; set; }
        public int Contrast { get; set; }
        public int Saturate { get; set; }
        public int Tone { get; set; }
        public int Exposure { get; set; }
    }
}
