using System;
using MIVOMEX.Framework.CommonStructs;

namespace MIVOMEX.Framework.Extension
{
    public static class StringExtension
    {
        public static bool IsNullOrEmpty(this string src)
        {
            return string.IsNullOrEmpty(src);
        }

        public static bool IsNotNullAndEmpty(this string src)
        {
            return !string.IsNullOrEmpty(src);
        }

        /// <summary>
        /// The number the text holds, or defaultValue for null, empty, non-numeric or
        /// out-of-range text.
        /// </summary>
        public static int ToInt(this string source, int defaultValue = 0)
        {
            return int.TryParse(source, out int value) ? value : defaultValue;
        }

        /// <summary>
        /// The time the text holds, or <see cref="ConstDef.INVALID_TIME"/> when it holds none.
        /// </summary>
        public static DateTime ToDateTime(this string source)
        {
            return DateTime.TryParse(source, out DateTime value) ? value : ConstDef.INVALID_TIME;
        }
    }
}
