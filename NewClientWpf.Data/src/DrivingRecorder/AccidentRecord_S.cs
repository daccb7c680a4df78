/*
 * Byte-packed accident record with no padding, so its marshalled size is the plain sum of its
 * fields. That sum is 6 + 18 + 4 + 4 + 2 + 200 + 400 + 16 = 650 bytes. Every array has to be
 * allocated at its SizeConst length before marshalling.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data.DrivingRecorder
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AccidentRecord_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] GpsTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public byte[] DriverLicense;
        public int LastValidLongitude;
        public int LastValidLatitude;
        public Int16 LastValidAltitude;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public byte[] Speed;
        /// <summary>
        /// 200 Int16 values occupy 400 bytes, twice the size of the Speed array above.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 200)]
        public Int16[] SwitchStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CheckSegment;
    }
}
