using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// A map marker as the server sends it: the same head as GPSMapMarkerEx_S, with the texts as
    /// strings and the coordinates as comma-separated longitude and latitude lists.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct GPSMapMarker_S
    {
        public int nID;
        public int nMarkerType;
        public int nType;
        public int nCreate;
        public int bShare;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string szColor;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szRemark;
        public ushort nExtinguisherNum;
        public ushort nMapType;
        public byte nUpdate;
        public byte cWIFIAttr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string szJingDu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string szWeiDu;
    }
}
