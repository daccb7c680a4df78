/*
 * Byte-packed driver record of 6 + 32 + 18 = 56 bytes.
 */
using System.Runtime.InteropServices;

namespace NewClientWpf.Data.DrivingRecorder
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DriverInfoRecord_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] DriverLicenseTime;
        /// <summary>
        /// Kept as raw bytes; any text decoding is left to the caller.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] DriverName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public byte[] DriverLicense;
    }
}
