using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSVideoColor_S
    {
        public int nExposure;
        public int nBrightness;
        public int nConstract;
        public int nHue;
        public byte nSaturate;
        public byte clsNewDevice;
        /// <summary>
        /// The two reserved bytes follow the two byte fields, so the struct ends on a 4-byte
        /// boundary at 20 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] cReserved;
    }
}
