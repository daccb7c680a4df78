using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct	GPSDeviceIDNO_S
    {
        /// <summary>
        /// The device ID as UTF-8 bytes in a fixed 32-byte buffer (see StringExtension.ToUtf8DevId).
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevIDNO;
    }
}
