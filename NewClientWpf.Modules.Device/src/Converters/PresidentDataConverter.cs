/*
 * Builds display text for one LiveCharts ChartPoint. When the point's series view is present and
 * its instance is a DateModel, Convert passes the series title and the DateModel's DataValue to
 * GetPresidentDataDesc. Any other value yields an empty string, and ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using LiveCharts;
using LiveCharts.Definitions.Series;
using NewClientWpf.Model;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.Converters {
    public class PresidentDataConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // All three pattern checks must pass; for example, a point whose Instance is not a
            // DateModel returns the empty string.
            if (value is ChartPoint chartPoint && chartPoint.SeriesView is ISeriesView lineSeries
                && chartPoint.Instance is DateModel dateModel) {
                return GetPresidentDataDesc(lineSeries.Title, dateModel.DataValue);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return null;
        }

        /// <summary>
        /// Compares the title with the localized names SignalType7 through SignalType16, and the
        /// first match wins. For a matched signal, NaN data selects the "Off" text and any other
        /// number selects the "On" text. For example, if the title equals the SignalType9 text, a
        /// value of 1.0 returns the SignalType9On text and NaN returns SignalType9Off. An unmatched
        /// title with 2.5 returns "2.5".
        /// </summary>
        private string GetPresidentDataDesc(string title, double data) {
            // The fallback formats the number with the current thread culture, not the culture
            // argument passed to Convert.
            var desc = data.ToString();
            // The resource texts are looked up again on every call and compared by exact string
            // equality.
            if (title == ResourceHelper.FindKey("SignalType7")) {
                // 驾驶员愤怒程度
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType7Off") : ResourceHelper.FindKey("SignalType7On");
            }
            else if (title == ResourceHelper.FindKey("SignalType8")) {
                // 驾驶员分神程度
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType8Off") : ResourceHelper.FindKey("SignalType8On");
            }
            else if (title == ResourceHelper.FindKey("SignalType9")) {
                // 驾驶员疲劳程度
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType9Off") : ResourceHelper.FindKey("SignalType9On");
            }
            else if (title == ResourceHelper.FindKey("SignalType10")) {
                // 驾驶员闭眼持续时间
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType10Off") : ResourceHelper.FindKey("SignalType10On");
            }
            else if (title == ResourceHelper.FindKey("SignalType11")) {
                // 驾驶员打哈欠
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType11Off") : ResourceHelper.FindKey("SignalType11On");
            }
            else if (title == ResourceHelper.FindKey("SignalType12")) {
                // 驾驶员接打电话
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType12Off") : ResourceHelper.FindKey("SignalType12On");
            }
            else if (title == ResourceHelper.FindKey("SignalType13")) {
                // 驾驶员系安全带
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType13Off") : ResourceHelper.FindKey("SignalType13On");
            }
            else if (title == ResourceHelper.FindKey("SignalType14")) {
                // 驾驶员抽烟
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType14Off") : ResourceHelper.FindKey("SignalType14On");
            }
            else if (title == ResourceHelper.FindKey("SignalType15")) {
                // 驾驶员遮挡摄像头持续时间
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType15Off") : ResourceHelper.FindKey("SignalType15On");
            }
            else if (title == ResourceHelper.FindKey("SignalType16")) {
                // 驾驶员不系安全带
                desc = double.IsNaN(data) ? ResourceHelper.FindKey("SignalType16Off") : ResourceHelper.FindKey("SignalType16On");
            }
            // Returns the plain number text whenever no signal title matched.
            return desc;
        }
    }
}
