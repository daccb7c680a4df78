/*
 * Converts between DateTime and the Win32 SYSTEMTIME layout of eight 16-bit fields, either as a
 * managed value or as a copy in unmanaged memory.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        /// <summary>
        /// The DayOfWeek cast maps Sunday to 0 and Saturday to 6, matching SYSTEMTIME; ToDt ignores
        /// this field.
        /// </summary>
        public ushort wDayOfWeek;
        public ushort wDay;

        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;

        public static IntPtr GetInstance(DateTime dt)
        {
            var systime = new SYSTEMTIME();
            systime.wYear = (ushort) dt.Year;
            systime.wMonth = (ushort) dt.Month;
            systime.wDayOfWeek = (ushort) dt.DayOfWeek;
            systime.wDay = (ushort) dt.Day;
            systime.wHour = (ushort) dt.Hour;
            systime.wMinute = (ushort) dt.Minute;
            systime.wSecond = (ushort) dt.Second;
            systime.wMilliseconds = (ushort) dt.Millisecond;
            // The caller owns this block and must release it with Marshal.FreeHGlobal, or it
            // leaks.
            var ptr = Marshal.AllocHGlobal(Marshal.SizeOf(systime));
            Marshal.StructureToPtr(systime, ptr, false);
            return ptr;
        }

        /// <summary>
        /// Builds the same struct as GetInstance without the unmanaged copy.
        /// </summary>
        public static SYSTEMTIME GetSYSTEMTIME(DateTime dt)
        {
            var systime = new SYSTEMTIME();
            systime.wYear = (ushort) dt.Year;
            systime.wMonth = (ushort) dt.Month;
            systime.wDayOfWeek = (ushort) dt.DayOfWeek;
            systime.wDay = (ushort) dt.Day;
            systime.wHour = (ushort) dt.Hour;
            systime.wMinute = (ushort) dt.Minute;
            systime.wSecond = (ushort) dt.Second;
            systime.wMilliseconds = (ushort) dt.Millisecond;
            return systime;
        }

        public DateTime ToDt()
        {
            // Throws ArgumentOutOfRangeException for an out-of-range field, such as the zero year
            // and month of a default struct; the result has Unspecified kind.
            return new DateTime(wYear, wMonth, wDay, wHour, wMinute, wSecond, wMilliseconds);
        }
    }
}
