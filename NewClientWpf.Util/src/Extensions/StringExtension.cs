/*
 * String helpers join list items with a separator, parse numbers and times with a fallback
 * default, reshape MAC and hex text, and read BCD time fields. Others build UTF-8 device-id
 * buffers and unmanaged pointers, and format satellite readings with localized labels. The methods
 * are independent apart from a few chains: ToSingleQuota feeds JoinTogether, ToNormalDateTime
 * falls back to ToDateTime, and the satellite and key helpers read text through
 * ResourceHelper.FindKey. The number and time parsers return a default instead of throwing.
 */
using NewClientWpf.Data;
using NewClientWpf.Model.JsonModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace NewClientWpf.Util.Extensions
{
    /// <summary>
    /// 字符串扩展类
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// Skips null items and items whose text is empty, appends each kept item with the
        /// separator, then Trim strips separator characters from both ends: ["a", null, "b"] builds
        /// "a,b," and returns "a,b". A separator at the start of the first item or at the end of
        /// the last one is stripped too.
        /// </summary>
        public static string JoinTogether<T>(this List<T> source, char split = ',')
        {
            if (source == null || !source.Any())
            {
                return string.Empty;
            }
            var result = string.Empty;
            source.ForEach(t =>
            {
                if (t == null || string.IsNullOrEmpty(t.ToString())) return;
                result = result + t + split;
            });
            return result.Trim(split);
        }

        public static string JoinTogether<T>(this IEnumerable<T> source, char split = ',')
        {
            // Enumerates the source once into a list; an argument typed as List binds to the
            // overload above instead.
            var list = source.ToList();
            if (!list.Any())
            {
                return string.Empty;
            }
            var result = string.Empty;
            list.ToList().ForEach(t =>
            {
                if (t == null || string.IsNullOrEmpty(t.ToString())) return;
                result = result + t + split;
            });
            return result.Trim(split);
        }

        public static string JoinCmdParamTogether<T>(this List<T> source, string split = " ")
        {
            if (source == null || !source.Any())
            {
                return string.Empty;
            }
            var result = string.Empty;
            source.ForEach(t =>
            {
                if (t == null || string.IsNullOrEmpty(t.ToString())) return;
                result = result + t + split;
            });
            // Trim() removes only whitespace, so with the default " " the trailing separator goes,
            // e.g. ["-a", "-b"] gives "-a -b", but a non-blank separator stays at the end.
            return result.Trim();
        }

        /// <summary>
        /// 拼接成单个字符串
        /// </summary>
        public static string JoinToSingleString<T>(this List<T> source)
        {
            if (source == null || !source.Any())
            {
                return string.Empty;
            }
            var result = string.Empty;
            source.ForEach(t =>
            {
                if (t == null || string.IsNullOrEmpty(t.ToString())) return;
                result += t;
            });
            return result;
        }

        public static double ToDouble(this string source)
        {
            try
            {
                // Invariant culture makes '.' the decimal point whatever the machine locale; null,
                // empty or unreadable text returns 0.
                return double.Parse(source, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                return 0.0;
            }
        }

        public static float ToSingle(this string source)
        {
            try
            {
                return float.Parse(source, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        public static int ToInt(this string source, int defaultValue = 0)
        {
            int res = defaultValue;
            // Parses with the current culture; text such as "12a" or an out-of-range number leaves
            // the default.
            if (int.TryParse(source, out int r))
            {
                res = r;
            }
            return res;
        }

        public static uint ToUint(this string source, uint defaultValue = 0)
        {
            // A value such as "-1" or one above uint.MaxValue fails the parse and returns
            // defaultValue.
            if (uint.TryParse(source, out uint res))
            {
                return res;
            }
            return defaultValue;
        }

        /// <summary>
        /// 将HEX 字符串converto到Mac Address
        /// </summary>
        public static string HexToMac(this string mac)
        {
            if (string.IsNullOrEmpty(mac) || mac.Length < 12)
            {
                return string.Empty;
            }

            // Each match takes twelve characters in six pairs, e.g. "001122AABBCC" becomes
            // "00:11:22:AA:BB:CC". The characters are not checked as hex, and in longer text every
            // further full run of twelve is split the same way.
            var pattern = "(.{2})(.{2})(.{2})(.{2})(.{2})(.{2})";
            var replacement = "$1:$2:$3:$4:$5:$6";

            var rgx = new Regex(pattern);
            string mac1 = rgx.Replace(mac, replacement);

            return mac1;
        }

        public static string MacToHex(this string mac)
        {
            // Seventeen is six pairs plus five colons; every colon is removed, giving the
            // twelve-character form HexToMac takes.
            if (string.IsNullOrEmpty(mac) || mac.Length < 17)
            {
                return string.Empty;
            }
            return mac.Replace(":", "");
        }

        /// <summary>
        /// 将Hex 字符串转化为 byte数组
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] StringToHex(this string hexString)
        {
            if (string.IsNullOrEmpty(hexString))
            {
                return null;
            }

            // Spaces are dropped first, so "0A 1B" gives { 0x0A, 0x1B }. Odd-length text gets a
            // trailing space so the length halves evenly, which makes the last pair a digit and a
            // space.
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
            {
                hexString += " ";
            }

            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return returnBytes;
        }

        public static string ReplaceCommaToDot(this string source)
        {
            if (string.IsNullOrEmpty(source)) return source;
            return source.Replace(",", ".").Replace("\'", ".");
        }

        public static string BcdStrToHHmmss(this string bcdStr)
        {
            try
            {
                // Each match is one digit, a colon and the digits after it. The captured digits
                // are read as a decimal byte and passed through ConvertBCDToInt, and each result
                // is zero-padded to two places.
                Regex rex = new Regex(@"\d:(\d*)");
                var matches = rex.Matches(bcdStr);
                if (matches.Count == 3)
                {
                    var hour = Convert.ToByte(matches[0].Groups[1].Value).ConvertBCDToInt();
                    var minute = Convert.ToByte(matches[1].Groups[1].Value).ConvertBCDToInt();
                    var second = Convert.ToByte(matches[2].Groups[1].Value).ConvertBCDToInt();
                    return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
                }
            }
            catch { }
            // Any count other than three matches, a null input or a failed byte conversion lands
            // here; DateTime.Now.Date is midnight, so this always gives "00:00:00".
            return string.Format("{0:HH:mm:ss}", DateTime.Now.Date);
        }

        public static bool IsNullOrEmpty(this string src)
        {
            return string.IsNullOrEmpty(src);
        }
        public static bool IsNotNullAndEmpty(this string src)
        {
            return !(src.IsNullOrEmpty());
        }

        public static string Append(this string src, string target, char split = ',')
        {
            // An empty side returns the other unchanged, so no stray separator appears;
            // "a".Append("b") gives "a,b".
            if (string.IsNullOrEmpty(src))
            {
                return target;
            }

            if (string.IsNullOrEmpty(target))
            {
                return src;
            }

            return $"{src}{split}{target}";
        }

        public static GPSDeviceIDNO_S ToUtf8DevId(this string source)
        {
            var src = Encoding.UTF8.GetBytes(source);
            // The buffer is a fixed 32 bytes, left zero past the text; text longer than 32 UTF-8
            // bytes makes Array.Copy throw.
            GPSDeviceIDNO_S devID = new GPSDeviceIDNO_S() { szDevIDNO = new byte[32] };
            Array.Copy(src, 0, devID.szDevIDNO, 0, src.Length);
            return devID;
        }

        public static string ToSingleQuota(this string source)
        {
            if (string.IsNullOrEmpty(source))
                return string.Empty;
            return $"\'{source}\'";
        }

        public static string ToSingleQuota(this IEnumerable<string> source)
        {
            if (source == null)
                return string.Empty;
            // Each item is quoted and the results are joined by commas. Null or empty items quote
            // to an empty string, which JoinTogether skips, so ["a", "", "b"] gives "'a','b'".
            return source.Select(s => s.ToSingleQuota()).JoinTogether();
        }

        public static string ToSingleQuota(this List<string> source)
        {
            if (source == null)
                return string.Empty;
            return source.Select(s => s.ToSingleQuota()).JoinTogether();
        }

        public static void AddElement(this List<string> source, string element)
        {
            // IsNullOrWhiteSpace already covers null and empty, so whitespace-only elements are
            // skipped as well.
            if (!string.IsNullOrEmpty(element) && !string.IsNullOrWhiteSpace(element))
                source.Add(element);
        }

        public static string Format(this Satellite satellite)
        {
            return $"{GetSatelliteType(satellite.Type)}{satellite.Code}[{ResourceHelper.FindKey("Elevation")}:{satellite.Elevation}°,{ResourceHelper.FindKey("Azimuth")}:{satellite.Azimuth}°,{ResourceHelper.FindKey("Snr")}:{satellite.Snr}dBHz]";
        }

        private static string GetSatelliteType(int satelliteType)
        {
            // Types 2, 3 and 4 pick the GPS, GLONASS and Galileo labels; every other value,
            // including 1, keeps the Beidou label.
            var type = ResourceHelper.FindKey("BeidouSatellite");
            if (satelliteType == 2)
            {
                type = ResourceHelper.FindKey("GpsSatellite");
            }
            else if (satelliteType == 3)
            {
                type = ResourceHelper.FindKey("GlonassSatellite");
            }
            else if (satelliteType == 4)
            {
                type = ResourceHelper.FindKey("GalileoSatellite");
            }
            return type;
        }

        public static IntPtr ToUtf8Ptr(this string src)
        {
            List<byte> b = new List<byte>(Encoding.UTF8.GetBytes(src));
            // The NUL terminator makes the buffer a C string. The AllocHGlobal memory belongs to
            // the caller, who must release it with Marshal.FreeHGlobal.
            b.Add(0x0);
            IntPtr ptr = Marshal.AllocHGlobal(b.Count);
            Marshal.Copy(b.ToArray(), 0, ptr, b.Count);
            return ptr;
        }

        /// <summary>
        /// The time the text holds, or defaultValue when it holds none.
        /// </summary>
        public static DateTime ToDateTime(this string source, DateTime defaultValue = default(DateTime))
        {
            return DateTime.TryParse(source, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// The language text of this resource key (ResourceHelper.FindKey).
        /// </summary>
        public static string FindKey(this string resourceKey)
        {
            return ResourceHelper.FindKey(resourceKey);
        }

        /// <summary>
        /// A device time text, compact ("yyyyMMddHHmmss", "yyMMddHHmmss") or in any form DateTime
        /// reads, or default(DateTime).
        /// </summary>
        public static DateTime ToNormalDateTime(this string source)
        {
            // Fourteen-digit text reads with a four-digit year and twelve-digit text with a
            // two-digit year, both in invariant culture. Anything else goes to the current-culture
            // parse, and a failed parse gives default(DateTime).
            if (DateTime.TryParseExact(source, new[] { "yyyyMMddHHmmss", "yyMMddHHmmss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value))
            {
                return value;
            }
            return source.ToDateTime();
        }
    }
}
