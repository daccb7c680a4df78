/*
 * Byte-packed overtime-driving record holding a license, then a start group and an end group. Each
 * group is a 6-byte time, two ints and an Int16. The total is 18 + 16 + 16 + 8 = 58 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data.DrivingRecorder
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OvertimeDrivingRecord_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public byte[] DriverLicense;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] StartTime;
        public int StartLongitude;
        public int StartLatitude;
        public Int16 StartAltitude;
        /// <summary>
        /// End group mirrors the start group field for field, 16 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] EndTime;
        public int EndLongitude;
        public int EndLatitude;
        public Int16 EndAltitude;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] CheckSegment;
    }
}
