/*
 * Holds one Gsensors alarm entry whose three values are stored in a flat comma-separated key=value
 * text. The keys come from MapRelation rather than from the property names. LoadParams fills the
 * values once from that text, and FormatParams writes all three back as "key = value," pairs
 * without a section header. The RollsOverAlarm key is inverted in both directions. The other
 * properties carry display data: alias, parent, value range, precision and alarm-type choices.
 */
using System;
using System.Linq;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using MIVOMEX.Framework.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    public class SpeedupAlarmItemModel : ModelBase, IOperateParams
    {
        #region 对应设置界面上各个配置项

        private string _enable;
        private string _alarmType;
        private string _alarmValue;
        private bool _hasLoaded;

        /// <summary>
        /// Maps Enable, AlarmType and AlarmValue to their keys in the text. It must be set, and
        /// hold all three names, before LoadParams or FormatParams; a missing name throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> MapRelation { get; set; }

        [ParamBlock("Gsensors")]
        public string Enable
        {
            get => _enable;
            set => RaisePropertyChanged(() => Enable, ref _enable, value);
        }

        [ParamBlock("Gsensors")]
        public string AlarmType
        {
            get => _alarmType;
            set => RaisePropertyChanged(() => AlarmType, ref _alarmType, value);
        }

        [ParamBlock("Gsensors")]
        public string AlarmValue
        {
            get => _alarmValue;
            set => RaisePropertyChanged(() => AlarmValue, ref _alarmValue, value);
        }

        public SpeedupAlarmModel Parent { get; set; }
        public string Alias { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public ushort Precision { get; set; }
        /// <summary>
        /// Range text for display: MinValue 0 and MaxValue 10 give "(0~10)".
        /// </summary>
        public string LimitTip => $"({MinValue}~{MaxValue})";

        public List<KeyValueModel> AlarmTypeDataSource { get; set; }
        #endregion

        #region 需要特殊处理的

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            var tmpStrs = cfgStr.Split(',').ToList();
            var dict = new Dictionary<string, string>();
            if (!tmpStrs.Any())
            {
                return;
            }
            tmpStrs.ForEach(s =>
            {
                // Unlike the speed models, keys are added without a duplicate check, so a key
                // repeated in the text makes Dictionary.Add throw. Entries with more than one '='
                // are skipped.
                var tmpK = s.Split('=');
                if (tmpK.Length == 1)
                {
                    dict.Add(tmpK.First().Trim(), "");
                }
                else if (tmpK.Length == 2)
                {
                    dict.Add(tmpK.First().Trim(), tmpK.Last().Trim());
                }
            });

            var properties = GetType().GetProperties();
            properties.ToList().ForEach((p) =>
            {
                var attr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false)
                    .FirstOrDefault() as ParamBlockAttribute;
                if (attr == null || string.IsNullOrEmpty(attr.ParamBlock))
                {
                    return;
                }
                // The ?? only covers a null value stored in the map; a property name missing from
                // the map throws before it is reached.
                var propName = MapRelation[p.Name] ?? "";
                if (propName == "RollsOverAlarm")
                {
                    if (dict.ContainsKey(propName))
                    {
                        // RollsOverAlarm is inverted on load: "0" gives "1", and any other value
                        // gives "0".
                        var v = (dict[propName] == "0" ? "1" : "0");
                        p.SetValue(this, v);
                    }
                }
                else if (dict.ContainsKey(propName))
                {
                    p.SetValue(this, dict[propName]);
                }
            });
            _hasLoaded = true;
        }

        /// <summary>
        /// No loaded text is kept to compare against, so every call writes all three pairs whatever
        /// saveAllParams is, each ending with a comma.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            var cache = new Dictionary<string, List<PropertyInfo>>();
            var properties = GetType().GetProperties();
            properties.ToList().ForEach((p) =>
            {
                var attr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (attr == null || string.IsNullOrEmpty(attr.ParamBlock))
                {
                    return;
                }
                if (cache.ContainsKey(attr.ParamBlock))
                {
                    cache[attr.ParamBlock].Add(p);
                }
                else
                {
                    var lstProperty = new List<PropertyInfo>
                    {
                        p
                    };
                    cache.Add(attr.ParamBlock, lstProperty);
                }
            });
            cache.ToList().ForEach((kv) =>
                {
                    kv.Value.ForEach((p) =>
                    {
                        var t = GetObjectPropertyValue(this, p.Name);
                        if (MapRelation[p.Name] == "RollsOverAlarm")
                        {
                            // Re-inverts to the text's convention, so a property value of "1" is
                            // written as "RollsOverAlarm = 0,".
                            t = (t == "0" ? "1" : "0");
                        }
                        sb.Append(MapRelation[p.Name] + " = " + t + ",");
                    });
                });
            return sb.ToString();
        }

        #endregion
    }
}
