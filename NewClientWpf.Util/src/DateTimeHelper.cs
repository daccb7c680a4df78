using System;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Date and time texts of track history requests and rows.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// "yyyy-MM-dd".
        /// </summary>
        public static string GetDateStr(DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// The time of day of a time text as "HH:mm:ss", or the text as it is when it holds none.
        /// </summary>
        public static string GetTimeStrByStr(string time)
        {
            var value = time.ToDateTime();
            return value == default(DateTime) ? time : value.ToString("HH:mm:ss");
        }

        /// <summary>
        /// The time a text holds, or default(DateTime).
        /// </summary>
        public static DateTime GetDateTimeByStr(string time)
        {
            return time.ToDateTime();
        }
    }
}
