using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// Pack = 1 places the uint nLichengCount straight after the one-byte bDriftGPS at an odd
    /// offset. Both sides must use the same packing.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VehicleTrack_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevIDNO;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevNO;

        public GPSVehicleGps_S Gps;

        public byte bDriftGPS;

        public uint nLichengCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] nReserve;
    }
}
