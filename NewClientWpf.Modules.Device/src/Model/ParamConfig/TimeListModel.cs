using System;
using System.Collections.Generic;
using System.Globalization;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One recording period of a day: "{Day}StartTime" and "{Day}EndTime" of its section, as
    /// "HH:mm:ss".
    /// </summary>
    public class TimeListModel : ModelBase
    {
        private DateTime _startTime;
        private DateTime _endTime;

        public TimeListModel(string dayOfWeek)
        {
            DayOfWeek = dayOfWeek;
        }

        public string DayOfWeek { get; }

        public bool HasLoaded { get; private set; }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { RaisePropertyChanged(() => StartTime, ref _startTime, value); }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set { RaisePropertyChanged(() => EndTime, ref _endTime, value); }
        }

        public void LoadParams(string blockBody)
        {
            if (HasLoaded || string.IsNullOrEmpty(blockBody))
            {
                return;
            }
            var values = new Dictionary<string, string>();
            GetSrcParamDict(blockBody, values);
            if (values.TryGetValue(DayOfWeek + "StartTime", out var start) && values.TryGetValue(DayOfWeek + "EndTime", out var end))
            {
                StartTime = ParseTime(start);
                EndTime = ParseTime(end);
                HasLoaded = true;
            }
        }

        /// <summary>
        /// The two entries followed by a comma, when they changed or saveAllParams is set; else an
        /// empty string.
        /// </summary>
        public string FormatParams(bool saveAllParams = false)
        {
            if (!HasLoaded || (!saveAllParams && !IsDataChanged()))
            {
                return string.Empty;
            }
            return $"{DayOfWeek}StartTime = {StartTime:HH:mm:ss},{DayOfWeek}EndTime = {EndTime:HH:mm:ss},";
        }

        private static DateTime ParseTime(string text)
        {
            DateTime.TryParseExact(text, new[] { "HH:mm:ss", "H:mm:ss", "HH:mm", "H:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var time);
            return new DateTime(1970, 1, 1, time.Hour, time.Minute, time.Second);
        }
    }
}
