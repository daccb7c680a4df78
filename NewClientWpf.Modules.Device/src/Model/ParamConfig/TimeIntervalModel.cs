using System;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// The two recording periods of one day (or of every day), read from the "[TimeListOne]" and
    /// "[TimeListTwo]" sections, which the plan page receives with their headers.
    /// </summary>
    public class TimeIntervalModel : ModelBase
    {
        private string _dayOfWeek;

        public string Alias { get; set; }

        /// <summary>
        /// Key prefix of the day ("EveryDay", "Mon"...); setting it makes the two periods.
        /// </summary>
        public string DayOfWeek
        {
            get { return _dayOfWeek; }
            set
            {
                _dayOfWeek = value;
                TimeListOne = new TimeListModel(value);
                TimeListTwo = new TimeListModel(value);
            }
        }

        public TimeListModel TimeListOne { get; private set; }

        public TimeListModel TimeListTwo { get; private set; }

        public void LoadParams(string cfgStr)
        {
            TimeListOne?.LoadParams(GetBlockBody(cfgStr, "TimeListOne"));
            TimeListTwo?.LoadParams(GetBlockBody(cfgStr, "TimeListTwo"));
        }

        public new bool IsDataChanged()
        {
            return TimeListOne.IsDataChanged() || TimeListTwo.IsDataChanged();
        }

        /// <summary>
        /// Text of the named section, from its header to the next header; null when absent.
        /// </summary>
        private static string GetBlockBody(string cfgStr, string blockName)
        {
            var header = "[" + blockName + "]";
            var start = cfgStr?.IndexOf(header, StringComparison.Ordinal) ?? -1;
            if (start < 0)
            {
                return null;
            }
            start += header.Length;
            var end = cfgStr.IndexOf('[', start);
            return (end < 0 ? cfgStr.Substring(start) : cfgStr.Substring(start, end - start)).Trim(',', '\r', '\n', ' ');
        }
    }
}
