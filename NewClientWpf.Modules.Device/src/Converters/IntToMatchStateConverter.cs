/*
 * Turns a match-state value into localized text by comparing its string form with "0" and "1".
 * Null gives an empty string, and ConvertBack returns null, so the binding works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.Converters
{
    public class IntToMatchStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // ToString lets the int 0 and the string "0" both map to the same resource key.
            return GetMatchStatus(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
        /// <summary>
        /// Any value other than "0" or "1", for example "2", falls through and returns the empty
        /// string.
        /// </summary>
        private string GetMatchStatus(string matchState) {
            string str = string.Empty;
            if (matchState == "0")
            {
                str = ResourceHelper.FindKey("AISetModuleMatchState0");
            }
            else if (matchState == "1")
            {
                str = ResourceHelper.FindKey("AISetModuleMatchState1");
            }
            return str;
        }
    }
}
