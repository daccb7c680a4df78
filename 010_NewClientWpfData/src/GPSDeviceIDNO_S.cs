using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct	GPSDeviceIDNO_S
    {
        /// <summary>
        /// ByValTStr keeps room for the terminator, so at most 31 characters of the ID survive
        /// marshaling. Longer values are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDevIDNO;
    }
}
