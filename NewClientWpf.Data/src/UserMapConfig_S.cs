using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct UserMapConfig_S
    {
            public int nMapType;
            public int nLongitude;
            public int nLatitude;
            public int nZoom;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x80)]
            public byte[] szReserve;
    }
}
