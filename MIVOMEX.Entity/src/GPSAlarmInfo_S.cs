using System.Runtime.InteropServices;

namespace MIVOMEX.Entity
{
    /// <summary>
    /// One alarm of a vehicle: its id, time, type, the type-specific AlarmInfo and Param words,
    /// description and image file texts, the source alarm of an uploaded image, and the GPS
    /// sample at the time of the alarm.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct GPSAlarmInfo_S
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string guid;
        public GPSTime_S Time;
        public int AlarmType;
        public short AlarmInfo;
        public short sReserve;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] Param;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szDesc;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szImgFile;
        public int srcAlarmType;
        public GPSTime_S srcTime;
        public GPSVehicleGps_S Gps;
    }
}
