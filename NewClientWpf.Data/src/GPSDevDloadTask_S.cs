/*
 * Describes one device download task as a fixed-size record whose fields marshal in declared
 * order, mixing ints, SYSTEMTIME values and inline byte buffers.
 */
namespace NewClientWpf.Data
{
    public struct GPSDevDloadTask_S
    {
        public int nID;
        /// <summary>
        /// Marshals inline as exactly 64 bytes, so an array of any other length makes marshaling
        /// throw.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szIDNO;
        public int nChannel;
        public int nType;
        public SYSTEMTIME BegTime;
        public SYSTEMTIME EndTime;
        public int nStatus;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szLabel;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szRemark;
        public int nAlarmInfo;
        /// <summary>
        /// Declared uint, so its four bytes are read as an unsigned value from 0 to 4294967295.
        /// </summary>
        public uint nDownChannel;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 56)]
        public byte[] szReserve;
    }

}
