/*
 * Turns a bound status value into display text for WPF: Convert turns the value into a string and
 * GetAuthStatus maps "1" and "0" to texts looked up by resource key. Null or any other value gives
 * an empty string, and ConvertBack returns null.
 */
using System;

namespace NewClientWpf.Modules.Device.Converters
{
    /// <summary>
    /// 将状态码转换为状态描述
    /// </summary>
    class IntToAuthDescConverter: System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            //获取转换值
            return GetAuthStatus(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// 获取转换值
        /// </summary>
        /// <param name="authState"></param>
        /// <returns></returns>
        private string GetAuthStatus(string authState)
        {
            string authDesc = string.Empty;
            // The match is exact on the ToString form, so an int 1 and the string "1" both hit
            // this branch, but "01" or " 1" fall through to the empty string.
            if (authState == "1")
            {
                authDesc = Util.ResourceHelper.FindKey("AISetAuthSuc");
            }
            else if (authState == "0")
            {
                authDesc = Util.ResourceHelper.FindKey("AISetAuthFailed");
            }
            return authDesc;
        }
    }
}
