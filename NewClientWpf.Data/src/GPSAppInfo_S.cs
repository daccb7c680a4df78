using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// The server application information sent after login: version, web port, flags (bit 0
    /// https), the host the web pages are served from, and the number of extra information
    /// blocks (each a GPSAppInfoExtraInfoHeader_S and its data) that follow the struct in memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct GPSAppInfo_S
    {
        public int nAppVersion;
        public int nWebPort;
        public byte ucFlags;
        public byte ucExtraInfoCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ucReserve;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szHost;
    }
}
