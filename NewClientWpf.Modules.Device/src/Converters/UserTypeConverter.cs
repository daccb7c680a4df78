/*
 * Maps a user-type value to localized text: "0" gives NormalUser and "1" gives AdminUser. Null and
 * any other value give null.
 */
using NewClientWpf.Util;
using System;
using System.Globalization;
using System.Windows.Data;

namespace NewClientWpf.Modules.Device.Converters
{
    public class UserTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // The value's string form is compared, so the int 1 and the string "1" both give the
            // admin text.
            if (value.ToString() == "0") {
                return ResourceHelper.FindKey("NormalUser");
            }
            else if (value.ToString() == "1") {
                return ResourceHelper.FindKey("AdminUser");
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
