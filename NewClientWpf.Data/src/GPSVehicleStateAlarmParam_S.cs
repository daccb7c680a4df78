using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSVehicleStateAlarmParam_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] nParam;
    }
}
