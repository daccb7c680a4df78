using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace NewClientWpf.Modules.TrackSideBar.Converters
{
    /// <summary>
    /// The track colour is kept as "RRGGBB" text (TRACK/TRACK_COLOR); the colour picker works on a
    /// Color. Text that is not six hex digits gives no colour.
    /// </summary>
    public class HexColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = (value as string)?.TrimStart('#');
            if (text == null || text.Length != 6 || !int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb))
            {
                return null;
            }
            return Color.FromRgb((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color color)
            {
                return $"{color.R:X2}{color.G:X2}{color.B:X2}";
            }
            return Binding.DoNothing;
        }
    }
}
