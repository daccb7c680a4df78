namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// A masked area of the snapshot, numbered 1 to 4, with its corners as fractions of the picture size.
    /// </summary>
    public class CoveredAreaModel
    {
        public string Name { get; set; }
        public int Index { get; set; }
        public double TopLeftX { get; set; }
        public double TopLeftY { get; set; }
        public double BottomRightX { get; set; }
        public double BottomRightY { get; set; }
    }
}
