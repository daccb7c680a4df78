namespace NewClientWpf.Model
{
    /// <summary>
    /// Acceleration read by the device G-sensor on three axes.
    /// </summary>
    public class GSensorModel
    {
        public double xAccValue { get; set; }
        public double yAccValue { get; set; }
        public double zAccValue { get; set; }
    }
}
