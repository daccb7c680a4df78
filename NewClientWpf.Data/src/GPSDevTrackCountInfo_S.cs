using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSDevTrackCountInfo_S
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String szDevIDNO;
        public int nGPSValid;
        public int nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] szReserve;
    }
}
