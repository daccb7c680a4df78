using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSVehicleState_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szDevIDNO;
        public GPSVehicleGps_S Gps;
    }
}
