using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NewClientWpf.Util.Extensions
{
    /// <summary>
    /// Text, BCD and native-memory conversions of byte buffers.
    /// </summary>
    public static class ByteExtension
    {
        /// <summary>
        /// The text up to the first zero byte, in the given encoding (UTF-8 when none).
        /// </summary>
        public static string BytesToString(this byte[] bytes, Encoding encoding = null)
        {
            if (bytes == null) return string.Empty;
            var len = Array.IndexOf(bytes, (byte)0);
            return (encoding ?? Encoding.UTF8).GetString(bytes, 0, len < 0 ? bytes.Length : len);
        }

        /// <summary>
        /// 0x59 gives 59.
        /// </summary>
        public static int ConvertBCDToInt(this byte b)
        {
            return (b >> 4) * 10 + (b & 0x0F);
        }

        /// <summary>
        /// The BCD digits in order, e.g. {0x20, 0x21, 0x03} gives "202103".
        /// </summary>
        public static string ConvertBcdBytesToIntString(this byte[] bytes)
        {
            if (bytes == null) return string.Empty;
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
            {
                sb.Append(b >> 4).Append(b & 0x0F);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A BCD time YYMMDDhhmmss (6 bytes) or YYYYMMDDhhmmss (7 bytes), or
        /// default(DateTime) when the bytes hold no valid time.
        /// </summary>
        public static DateTime BcdToDateTime(this byte[] bytes)
        {
            var digits = bytes.ConvertBcdBytesToIntString();
            if (digits.Length == 12) digits = "20" + digits;
            if (digits.Length == 8) digits += "000000";
            return DateTime.TryParseExact(digits, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out var time)
                ? time
                : default(DateTime);
        }

        /// <summary>
        /// A BCD date (YYYYMMDD, 4 bytes) as "yyyy-MM-dd" or a BCD time (6 or 7 bytes) as
        /// "yyyy-MM-dd HH:mm:ss"; other lengths give the digits as they are.
        /// </summary>
        public static string BcdToDateTimeString(this byte[] bytes)
        {
            var digits = bytes.ConvertBcdBytesToIntString();
            if (digits.Length == 12) digits = "20" + digits;
            if (digits.Length == 8)
            {
                return $"{digits.Substring(0, 4)}-{digits.Substring(4, 2)}-{digits.Substring(6, 2)}";
            }
            if (digits.Length == 14)
            {
                return $"{digits.Substring(0, 4)}-{digits.Substring(4, 2)}-{digits.Substring(6, 2)} {digits.Substring(8, 2)}:{digits.Substring(10, 2)}:{digits.Substring(12, 2)}";
            }
            return digits;
        }

        /// <summary>
        /// Copies the first length bytes into new unmanaged memory, which the caller frees with
        /// Marshal.FreeHGlobal.
        /// </summary>
        public static IntPtr BytesToPtr(this byte[] bytes, int length)
        {
            var ptr = Marshal.AllocHGlobal(length);
            Marshal.Copy(bytes, 0, ptr, Math.Min(length, bytes.Length));
            return ptr;
        }
    }
}
