/*
 * Byte-packed status sample totalling 6 + 4 + 4 + 2 + 1 + 1 + 2 + 1 + 1 + 4 = 26 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data.DrivingRecorder
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DrivingStatusRecord_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] GpsTime;
        public int Longitude;
        public int Latitude;
        public Int16 Altitude;
        public byte Direction;
        /// <summary>
        /// Single byte, so values range from 0 to 255.
        /// </summary>
        public byte Speed;
        public Int16 SwitchSignal;
        /// <summary>
        /// A second one-byte speed alongside Speed, also limited to 0–255.
        /// </summary>
        public byte GnssSpeed;
        public byte Status;
        public int CheckSeg;
    }
}
