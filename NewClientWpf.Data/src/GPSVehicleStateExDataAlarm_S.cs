using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSVehicleStateExDataAlarm_S
    {
        public int nAlarmFlag;
        /// <summary>
        /// The block is 16 entries of four ints each, 256 bytes in total after nAlarmFlag.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x10)]
        public GPSVehicleStateAlarmParam_S[] ArmParam;
    }
}
