using System;
using NewClientWpf.Data;

namespace NewClientWpf.Util.Extensions
{
    public static class DateTimeExtension
    {
        public static SYSTEMTIME ToSYSTEMTIME(this DateTime time)
        {
            return SYSTEMTIME.GetSYSTEMTIME(time);
        }

        /// <summary>
        /// The date as "yyyyMMdd", used as a folder name.
        /// </summary>
        public static string GetShortStr(this DateTime time)
        {
            return time.ToString("yyyyMMdd");
        }

        /// <summary>
        /// The time as "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public static string GetLongStr(this DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC of a local time.
        /// </summary>
        public static ulong ToMillisecondTimeStamp(this DateTime time)
        {
            return (ulong)new DateTimeOffset(time.Kind == DateTimeKind.Utc ? time : DateTime.SpecifyKind(time, DateTimeKind.Local)).ToUnixTimeMilliseconds();
        }
    }
}
