using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSVehicleAlarm_S
    {
        /// <summary>
        /// A ByValArray field must hold exactly 32 elements when marshalled to native code, or the
        /// marshaller throws.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szDevIDNO;
        public GPSAlarmInfo_S Alarm;
    }
}
