using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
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

        /// <summary>
        /// A time that is not a date (such as all zeros) gives new DateTime(), the client's
        /// invalid GPS time.
        /// </summary>
        public DateTime ToDTime()
        {
            try
            {
                return new DateTime(2000 + ucYear, ucMonth, ucDay, ucHour, ucMinute, ucSecond);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new DateTime();
            }
        }
    }
}
