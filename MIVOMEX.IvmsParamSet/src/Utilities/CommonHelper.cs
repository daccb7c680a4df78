/*
 * Static helpers shared by the parameter code. Three of them read config text made of "[Section]"
 * header lines followed by comma-separated "key = value" entries: one looks a key up by prefix
 * across the whole text, one builds a dictionary per section and looks a key up in a named
 * section, and GetSrcParamDict fills the dictionary that the section lookup also uses. The rest
 * copy a structure into newly allocated unmanaged memory, write debug messages to a log4net logger
 * resolved from the service locator, map a theme number to a XAML style path, and convert speeds
 * and unit labels between km/h, mph and knots.
 */
using MIVOMEX.Framework.Utilities;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace MIVOMEX.ParamSet.Utilities
{
    /// <summary>
    /// 通用工具类
    /// </summary>
    internal static class CommonHelper
    {
        /// <summary>
        /// 获取某节点值
        /// </summary>
        /// <param name="cfgStr"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetSectionValue(string cfgStr, string key)
        {
            // Line breaks are removed before splitting, so a section header is joined to the entry
            // after it: "[Sec]", a line break, then "A = 1,B = 2" gives the segments "[Sec]A = 1"
            // and "B = 2".
            var keyValues = cfgStr.Replace("\r\n", "").Trim().Split(',');

            foreach (var s in keyValues)
            {
                // Prefix match on the untrimmed segment: key "Ch" matches "Channel = 3", and a
                // segment with leading spaces never matches. The first matching segment with
                // exactly one '=' wins; a match with no '=' or several is passed over and the
                // search goes on, ending in an empty string if nothing fits.
                if (s.IndexOf(key, StringComparison.Ordinal) == 0)
                {
                    var kv = s.Trim().Split('=');

                    if (kv.Length == 2)
                    {
                        return kv[1].Trim();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 获取某部分(DEVPara/CMDPara)下某个键的值。
        /// </summary>
        /// <param name="cfgStr"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetSectionValue(string cfgStr, string section, string key)
        {
            // Each match covers a header and only the one line after it, because '.' stops at a
            // newline, so entries on later lines of the same section are not read. Group 1 is the
            // section name and group 2 that line's text.
            var sectionRegex = new Regex(@"\[(.*)\]\r\n(.*)");
            var sectionMatchs = sectionRegex.Matches(cfgStr);
            var sectionKeyValues = new Dictionary<string, Dictionary<string, string>>();

            foreach (Match sectionMatch in sectionMatchs)
            {
                if (sectionMatch.Groups.Count >= 3)
                {
                    var sectionKey = sectionMatch.Groups[1].Value;
                    var sectionStr = sectionMatch.Groups[2].Value;
                    var sectionValues = new Dictionary<string, string>();

                    GetSrcParamDict(sectionStr, sectionValues);

                    // A section name seen again merges its entries into the first one; for a key
                    // present in both, the earlier value is kept.
                    if (sectionKeyValues.ContainsKey(sectionKey))
                    {
                        foreach (var sectionValue in sectionValues)
                        {
                            if (!sectionKeyValues[sectionKey].ContainsKey(sectionValue.Key))
                            {
                                sectionKeyValues[sectionKey].Add(sectionValue.Key, sectionValue.Value);
                            }
                        }
                    }
                    else
                    {
                        sectionKeyValues.Add(sectionKey, sectionValues);
                    }
                }
            }

            // An unknown section yields an empty string, but a known section without the key
            // yields null from TryGetValue.
            if (sectionKeyValues.TryGetValue(section, out var kvs))
            {
                kvs.TryGetValue(key, out var val);

                return val;
            }

            return string.Empty;
        }

        /// <summary>
        /// 获取配置值
        /// </summary>
        /// <param name="cfgStr"></param>
        /// <param name="srcParams"></param>
        public static void GetSrcParamDict(string cfgStr, Dictionary<string, string> srcParams)
        {
            // A key is letters, then at most one whitespace character and a run of non-whitespace,
            // followed by exactly " = " with single spaces; the value runs to the next comma. So
            // "Enable = 1,Channel = 3" gives Enable "1" and Channel "3", while "Enable=1" gives
            // nothing.
            var regex = new Regex(@"([A-Za-z]+\s?\S*) = ([^,]*)");
            var matches = regex.Matches(cfgStr);

            foreach (Match match in matches)
            {
                if (match.Groups.Count >= 2)
                {
                    var key = match.Groups[1].Value?.Trim();

                    // Keys already in the dictionary are kept, so the first occurrence wins and
                    // entries the caller put in beforehand are not overwritten.
                    if (!srcParams.ContainsKey(key))
                    {
                        srcParams.Add(key, match.Groups[2].Value?.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// 得到结构体实例的指针
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        public static IntPtr GetStructPtr<T>(T t)
        {
            // Allocates exactly Marshal.SizeOf of the value and copies it in; the caller owns the
            // returned block and must release it with Marshal.FreeHGlobal. false is passed because
            // the fresh block holds no earlier structure to clean up.
            IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf<T>(t));

            Marshal.StructureToPtr(t, intPtr, false);

            return intPtr;
        }

        public static void LogDebug(string message)
        {
            // The logger is resolved again on each call; when the lookup returns null the message
            // is dropped.
            var log = ServiceLocator.Current.GetInstance<log4net.ILog>();

            log?.Debug(message);
        }

        /// <summary>
        /// 获取样式文件路径
        /// </summary>
        /// <param name="theme"></param>
        /// <returns></returns>
        public static string GetStyleUrlByTheme(int theme)
        {
            var styleUrl= "/Style/Themes/ClassicTheme.xaml";

            // Only 2, 3 and 4 select another theme; 1 and every other value keep the classic
            // theme.
            switch (theme)
            {
                case 2:
                    styleUrl="/Style/Themes/IOSTheme.xaml";
                    break;
                case 3:
                    styleUrl = "/Style/Themes/BlueTheme.xaml";
                    break;
                case 4:
                    styleUrl = "/Style/Themes/GreenTheme.xaml";
                    break;
            }

            return styleUrl;
        }

        /// <summary>
        /// 根据单位转换速度
        /// </summary>
        /// <param name="speed">速度(KM/H)</param>
        /// <param name="speedUnit">单位</param>
        /// <returns></returns>
        public static double ConvertBySpeedUnit(double speed, int speedUnit)
        {
            //速度单位，0：KM/H，1：MPH，2：N，默认：0。
            switch (speedUnit)
            {
                // Example: 100 km/h becomes about 62.14 with unit 1 and about 54.0 with unit 2;
                // unit 0 and any unknown unit return the input unchanged.
                case 1:
                    return speed * 0.62137119223733;
                case 2:
                    return speed * 0.5399568034557;
            }

            return speed;
        }

        /// <summary>
        /// 根据单位转换速度（转换回服务器保存的值）
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="speedUnit"></param>
        /// <returns></returns>
        public static double ConvertBackBySpeedUnit(double speed, int speedUnit)
        {
            //速度单位，0：KM/H，1：MPH，2：N，默认：0。
            switch (speedUnit)
            {
                // Inverse of ConvertBySpeedUnit: 62.14 mph gives about 100.0 km/h, and 54 knots
                // gives 100.008.
                case 1:
                    return speed * 1.609344027868;
                case 2:
                    return speed * 1.852;
            }

            return speed;
        }

        /// <summary>
        /// 根据单位获取描述
        /// </summary>
        /// <param name="speedUnit"></param>
        /// <returns></returns>
        public static string GetSpeedUnit(int speedUnit)
        {
            // Falls back to the km label for 0 and for any unknown unit, the same mapping the
            // conversions use.
            var str = ResourceHelper.FindKey("SpeedUnitKm");
            //速度单位，0：KM/H，1：MPH，2：N，默认：0。
            switch (speedUnit)
            {
                case 1:
                    str = ResourceHelper.FindKey("SpeedUnitMph");
                    break;
                case 2:
                    str = ResourceHelper.FindKey("SpeedUnitKn");
                    break;
            }

            return str;
        }

        /// <summary>
        /// 根据字段获取描述
        /// </summary>
        /// <param name="speedUnit"></param>
        /// <returns></returns>
        public static string GetSpeedUnitDesc(int speedUnit)
        {
            // Same unit mapping as GetSpeedUnit, read from the Unit keys instead of the SpeedUnit
            // keys.
            var str = ResourceHelper.FindKey("UnitKm");
            //速度单位，0：KM/H，1：MPH，2：N，默认：0。
            switch (speedUnit)
            {
                case 1:
                    str = ResourceHelper.FindKey("UnitMph");
                    break;
                case 2:
                    str = ResourceHelper.FindKey("UnitKn");
                    break;
            }

            return str;
        }
    }
}
