/*
 * Holds one channel's video OD alarm settings as strings and moves them to and from a flat
 * comma-separated text of key = value pairs. LoadParams parses that text and assigns each public
 * property whose key is "Ch", the channel index and the property name joined together.
 * FormatParams writes the ParamBlock-tagged properties back using the same key form. ChIndex must
 * be set before either call, because both build their keys from it. The `_hasLoaded` flag means
 * only the first successful load takes effect.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace MIVOMEX.ParamSet.Model
{
    public class VideoOdItemAlarmModel : ModelBase, IOperateParams
    {
        private string _alarmType;

        private string _enable;

        /// <summary>
        /// Set only after a non-empty text has been parsed, so an empty or null input leaves a
        /// later load possible.
        /// </summary>
        private bool _hasLoaded;

        private string _keepTime;

        private string _sensitivity;

        private string _tTSEnable;

        public int ChIndex { get; set; }

        public string ChName { get; set; }

        [ParamBlock("VideoODAlarmSet")]
        public string Enable
        {
            get { return _enable; }
            set { RaisePropertyChanged(() => Enable, ref _enable, value); }
        }

        [ParamBlock("VideoODAlarmSet")]
        public string Sensitivity
        {
            get { return _sensitivity; }
            set { RaisePropertyChanged(() => Sensitivity, ref _sensitivity, value); }
        }

        [ParamBlock("VideoODAlarmSet")]
        public string KeepTime
        {
            get { return _keepTime; }
            set { RaisePropertyChanged(() => KeepTime, ref _keepTime, value); }
        }

        [ParamBlock("VideoODAlarmSet")]
        public string AlarmType
        {
            get { return _alarmType; }
            set { RaisePropertyChanged(() => AlarmType, ref _alarmType, value); }
        }


        [ParamBlock("VideoODAlarmSet")]
        public string TTSEnable
        {
            get { return _tTSEnable; }
            set { RaisePropertyChanged(() => TTSEnable, ref _tTSEnable, value); }
        }

        public void LoadParams(XmlNode doc)
        {
        }

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }

            if (string.IsNullOrEmpty(cfgStr))
                return;

            var splits = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();
            if (!splits.Any())
                return;
            // A part with no '=' maps to an empty value, and a part with two or more '=' splits
            // into three or more pieces and is dropped. Keys and values are trimmed, so "Ch2Enable
            // = 1" loads as key "Ch2Enable" with value "1". A repeated key makes Add throw.
            splits.ForEach(s =>
            {
                var items = s.Split('=');

                if (items.Length == 1)
                {
                    keyValues.Add(items.First().Trim(), "");
                }
                else if (items.Length == 2)
                {
                    keyValues.Add(items.First().Trim(), items.Last().Trim());
                }
            });

            GetType()
                .GetProperties()
                .ToList()
                .ForEach(p =>
                {
                    // Every public property is looked up, whether it is tagged or not; with
                    // ChIndex 2 the Enable property reads the key "Ch2Enable".
                    var key = $"Ch{ChIndex}{p.Name}";

                    if (keyValues.ContainsKey(key))
                        p.SetValue(this, keyValues[key]);
                });

            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            var ps = GetType().GetProperties().ToList();
            var targetProperties = new List<PropertyInfo>();

            ps.ForEach(p =>
            {
                var attrs = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;

                if (attrs == null || string.IsNullOrEmpty(attrs.ParamBlock))
                    return;

                targetProperties.Add(p);
            });

            // Only non-empty values are written, each followed by a comma. So ChIndex 2 with
            // Enable "1" and an empty Sensitivity gives "Ch2Enable = 1,", and the spaces around
            // '=' are removed again by the trimming in LoadParams.
            targetProperties.ForEach(p =>
            {
                var value = this.GetObjectPropertyValue(this, p.Name);

                if (!string.IsNullOrEmpty(value))
                {
                    sb.Append($"Ch{ChIndex}{p.Name} = {value},");
                }
            });

            return sb.ToString();
        }
    }
}
