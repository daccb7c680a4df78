using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSTrackCount_S
    {
        public int nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] szReserve;
    }
}
