/*
 * Holds one speed-alarm entry whose settings sit in a flat comma-separated "key=value" text, under
 * keys made by putting ParamName in front of each property name, so one shared text can hold
 * several entries. LoadParams reads that text once into the SpdSet properties and keeps it.
 * FormatParams later compares current values with the kept text and writes back only keys that
 * text contained. Both methods invert isRecord, except for the LowRainy and HighRainy entries, so
 * a round trip reproduces the original text.
 */
using System;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    public class SpeedAlarmItemModel : ModelBase, IOperateParams
    {
        #region 对应设置界面上各个配置项

        private string _isOpen;
        private string _alarmValue;
        private string _isRecord;
        private string _paramName;
        private string _alias;
        private bool _hasLoaded;

        /// <summary>
        /// Prefix for every key this item reads and writes: "Low" gives LowisOpen, LowAlarmValue
        /// and LowisRecord. It must be set before LoadParams, because the keys are built from it.
        /// </summary>
        public string ParamName
        {
            get => _paramName;
            set => Set(() => ParamName, ref _paramName, value);
        }

        public string Alias
        {
            get => _alias;
            set => Set(() => Alias, ref _alias, value);
        }

        [ParamBlock("SpdSet")]
        public string isOpen
        {
            get => _isOpen;
            set => RaisePropertyChanged(() => isOpen, ref _isOpen, value);
        }

        [ParamBlock("SpdSet")]
        public string isRecord
        {
            get => _isRecord;
            set => RaisePropertyChanged(() => isRecord, ref _isRecord, value);
        }

        [ParamBlock("SpdSet")]
        public string AlarmValue
        {
            get => _alarmValue;
            set => RaisePropertyChanged(() => AlarmValue, ref _alarmValue, value);
        }

        /// <summary>
        /// Raw text from the one successful LoadParams call; FormatParams uses it as the baseline
        /// of which keys exist and what they held.
        /// </summary>
        private string _prevCfgStr;
        public void LoadParams(string cfgStr)
        {
            // Only the first non-empty text is applied, and later calls change nothing. A null or
            // empty text returns before the flag is set, so a later call can still load.
            if (_hasLoaded)
            {
                return;
            }
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            _prevCfgStr = cfgStr;
            var tmpStrs = cfgStr.Split(',').ToList();
            var dict = new Dictionary<string, string>();
            if (!tmpStrs.Any())
            {
                return;
            }
            tmpStrs.ForEach(s =>
            {
                // An entry with more than one '=' is skipped. A repeated key keeps its first
                // value.
                var tmpK = s.Split('=');
                if (dict.ContainsKey(tmpK.First().Trim()))
                {
                    return;
                }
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
                // Every public property is tried, so with ParamName "Low" the key LowAlarmValue
                // fills AlarmValue. A key absent from the text leaves its property unchanged.
                var t = ParamName + p.Name;
                if (p.Name == "isRecord")
                {
                    if (dict.ContainsKey(t))
                    {
                        var v = dict[t];
                        if (t != "LowRainyisRecord" && t != "HighRainyisRecord")
                        {
                            // Inverts the text value: "0" becomes "1", and any other value, empty
                            // included, becomes "0". LowRainyisRecord and HighRainyisRecord are
                            // taken as written.
                            v = (v == "0" ? "1" : "0");
                        }
                        p.SetValue(this, v);
                    }
                }
                else if (dict.ContainsKey(t))
                {
                    p.SetValue(this, dict[t]);
                }
            });
            _hasLoaded = true;
        }

        /// <summary>
        /// Returns "key = value," pairs with no section header; SpeedAlarmModel places them inside
        /// its SpdSet section. saveToMulti goes unused here; without saveAllParams only values that
        /// differ from the saved text are written.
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

            var srcParams = new Dictionary<string, string>();
            // Keys missing from the loaded text are never emitted, even with saveAllParams set.
            GetSrcParamDict(_prevCfgStr, srcParams);

            cache.ToList().ForEach((kv) =>
                {
                    kv.Value.ForEach((p) =>
                    {
                        var propName = ParamName + p.Name;
                        if (srcParams.ContainsKey(propName))
                        {
                            var t = GetObjectPropertyValue(this, p.Name);
                            if (p.Name == "isRecord" && propName != "LowRainyisRecord" && propName != "HighRainyisRecord")
                            {
                                // Undoes the load-time inversion so the comparison is against raw
                                // text. For example, text "0" loads as "1" and is turned back into
                                // "0" here. That equals the source, so it is skipped unless
                                // saveAllParams is set.
                                t = (t == "0" ? "1" : "0");
                            }
                            if (saveAllParams)
                            {
                                sb.Append(propName + " = " + t + ",");
                            }
                            else
                            {
                                if (!srcParams[propName].Equals(t))
                                {
                                    sb.Append(propName + " = " + t + ",");
                                }
                            }
                        }
                    });
                });
            // Every pair, the last included, ends with a comma; SpeedAlarmModel strips the final
            // one.
            return sb.ToString();
        }

        #endregion
    }
}
