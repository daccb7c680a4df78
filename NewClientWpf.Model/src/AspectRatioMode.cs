/*
 * Holds integer constants for aspect-ratio modes and a mutable latitude/longitude value pair.
 */
namespace NewClientWpf.Model
{
    public static class AspectRatioMode
    {
        public const int FullScreen = 0;

        public const int FourToThree = 4;

        public const int SixteenToNine = 16;
    }

    public struct Points
    {
        public double Lat;
        public double Lng;
    }
}
