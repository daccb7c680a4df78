using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSWLanStatus_S
    {
        public int nWLanActive;
        public int nWLanType;
        public int nWLanQuantity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szWLanAddr;
    }
}
