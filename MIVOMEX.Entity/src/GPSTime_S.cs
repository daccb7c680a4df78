using System.Runtime.InteropServices;

namespace MIVOMEX.Entity
{
    /// <summary>
    /// A GPS or alarm time as the native records carry it: one byte per part, the year counted
    /// from 2000, then two reserve bytes, 8 bytes in all.
    /// </summary>
    public struct GPSTime_S
    {
        public byte ucYear;
        public byte ucMonth;
        public byte ucDay;
        public byte ucHour;
        public byte ucMinute;
        public byte ucSecond;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ucReserve;
    }
}
