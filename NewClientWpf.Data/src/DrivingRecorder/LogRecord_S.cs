/*
 * Byte-packed log entry of 6 + 35 + 1 = 42 bytes.
 */
using System.Runtime.InteropServices;

namespace NewClientWpf.Data.DrivingRecorder
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LogRecord_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] CreateTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 35)]
        public byte[] LogContent;
        /// <summary>
        /// A single byte here, unlike the multi-byte check segments of the other records.
        /// </summary>
        public byte CheckSegment;
    }
}
