using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSVehicleStateExData_S
    {
        /// <summary>
        /// ByValTStr keeps room for the terminator, so at most 31 characters cross and longer text
        /// is cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x20)]
        public string szDevIDNO;
        public GPSTime_S Time;
        public int nDataType;
        /// <summary>
        /// Up to 511 characters plus the terminator fit in this 512-byte buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x200)]
        public string cData;
    }
}
