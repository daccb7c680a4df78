/*
 * Holds speed-alarm settings split into a BaseSetup and a SpdSet section, plus child
 * SpeedAlarmItemModel entries for the Low, High, LowRainy and HighRainy prefixes. LoadParams
 * parses the comma-separated key=value text once and fills tagged properties by exact name. It
 * then creates a child for each prefix whose isOpen key appears, handing it the same text.
 * FormatParams writes one bracketed header per section, then this model's pairs, then the
 * children's pairs under SpdSet, and tidies the separators. Change detection covers this model and
 * its children together.
 */
using System;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MIVOMEX.Framework.Utilities;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    public class SpeedAlarmModel : ModelBase, IOperateParams
    {
        #region 对应设置界面上各个配置项

        private string _m_SpeedPercent;
        private string _m_OpenCarSpeed;
        private string _speedSource;
        private string _speedUnit;
        private string _speedRatio;
        private bool _enableOpenCarSpeed;
        private bool _hasLoaded;

        private string _TurnCornerOpen;
        private string _TurnCornerRecord;
        private string _TurnCornerValue;

        [ParamBlock("BaseSetup")]
        public string m_SpeedPercent
        {
            get => _m_SpeedPercent;
            set => RaisePropertyChanged(() => m_SpeedPercent, ref _m_SpeedPercent, value);
        }

        [ParamBlock("BaseSetup")]
        public string m_OpenCarSpeed
        {
            get => _m_OpenCarSpeed;
            set => RaisePropertyChanged(() => m_OpenCarSpeed, ref _m_OpenCarSpeed, value);
        }

        public bool EnableOpenCarSpeed
        {
            get => _enableOpenCarSpeed;
            set
            {
                RaisePropertyChanged(() => EnableOpenCarSpeed, ref _enableOpenCarSpeed, value);
                // Each assignment rewrites m_OpenCarSpeed to "1" or "0". So a loaded "2" becomes
                // "0" and later counts as changed against the source text.
                m_OpenCarSpeed = EnableOpenCarSpeed ? "1" : "0";
            }
        }

        [ParamBlock("SpdSet")]
        public string SpeedSource
        {
            get => _speedSource;
            set => RaisePropertyChanged(() => SpeedSource, ref _speedSource, value);
        }

        [ParamBlock("SpdSet")]
        public string SpeedUnit
        {
            get => _speedUnit;
            set => RaisePropertyChanged(() => SpeedUnit, ref _speedUnit, value);
        }

        [ParamBlock("SpdSet")]
        public string SpeedRatio
        {
            get => _speedRatio;
            set => RaisePropertyChanged(() => SpeedRatio, ref _speedRatio, value);
        }

        [ParamBlock("SpdSet")]
        public string TurnCornerOpen
        {
            get => _TurnCornerOpen;
            set => RaisePropertyChanged(() => TurnCornerOpen, ref _TurnCornerOpen, value);
        }

        [ParamBlock("SpdSet")]
        public string TurnCornerRecord
        {
            get => _TurnCornerRecord;
            set => RaisePropertyChanged(() => TurnCornerRecord, ref _TurnCornerRecord, value);
        }

        [ParamBlock("SpdSet")]
        public string TurnCornerValue
        {
            get => _TurnCornerValue;
            set => RaisePropertyChanged(() => TurnCornerValue, ref _TurnCornerValue, value);
        }

        public SpeedAlarmModel()
        {
            AlarmItems = new List<SpeedAlarmItemModel>();
        }

        /// <summary>
        /// Only LoadParams adds to this list and nothing here clears it; the _hasLoaded guard keeps
        /// a second load from adding duplicate children.
        /// </summary>
        public List<SpeedAlarmItemModel> AlarmItems { get; }

        #endregion

        #region 需要特殊处理的

        /// <summary>
        /// Text from the successful LoadParams call; FormatParams uses it to decide which keys
        /// exist and which have changed.
        /// </summary>
        public string _prevCfgStr;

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
            _prevCfgStr = cfgStr;
            var tmpStrs = cfgStr.Split(',').ToList();
            var dict = new Dictionary<string, string>();
            if (!tmpStrs.Any())
            {
                return;
            }
            tmpStrs.ForEach(s =>
            {
                var tmpK = s.Split('=');
                // A repeated key keeps its first value, the one FormatParams compares against.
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
                // Keys match property names exactly, with no prefix, so child keys such as
                // LowisOpen fill nothing here.
                if (dict.ContainsKey(p.Name))
                {
                    p.SetValue(this, dict[p.Name]);
                }
            });

            new List<string>() { "Low", "High", "LowRainy", "HighRainy" }.ForEach((p) =>
            {
                // The test is a substring search for the prefix plus "isOpen". "LowisOpen" does
                // not occur inside "LowRainyisOpen", so each prefix is detected on its own.
                if (cfgStr.Contains(p + "isOpen"))
                {
                    var item = new SpeedAlarmItemModel()
                    {
                        ParamName = p,
                        Alias = ResourceHelper.FindKey(p)
                    };
                    // The child gets the whole text and picks out only its own prefixed keys.
                    item.LoadParams(cfgStr);
                    AlarmItems.Add(item);
                }
            });

            // Runs after the reflection pass so the bool reflects the loaded value. Through its
            // setter it also rewrites m_OpenCarSpeed to "1" or "0".
            EnableOpenCarSpeed = m_OpenCarSpeed == "1";
            _hasLoaded = true;
        }

        /// <summary>
        /// Only keys present in the loaded text are written. Without saveAllParams, a key is
        /// written only when its current value differs from that text.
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
            GetSrcParamDict(_prevCfgStr, srcParams);

            cache.ToList().ForEach((kv) =>
            {
                // AppendLine ends the header with the platform line break, while each section's
                // pair line ends with an explicit "\r\n".
                sb.AppendLine("[" + kv.Key + "]");

                kv.Value.ForEach((p) =>
                {
                    var propName = p.Name;
                    if (srcParams.ContainsKey(propName))
                    {
                        var t = GetObjectPropertyValue(this, p.Name);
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

                if (kv.Key == "SpdSet")
                {
                    // Child items all belong to SpdSet, so their pairs are appended after this
                    // model's SpdSet pairs, under the same flags.
                    AlarmItems.ForEach((p) =>
                    {
                        sb.Append(p.FormatParams(saveToMulti, saveAllParams));
                    });
                }
                // Drops the last character, normally the comma after the final pair, including a
                // child's last pair. If the section received no pairs, the character dropped is
                // the end of the header's line break instead.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            var formatResult = sb.ToString();
            formatResult = RemoveEmptyTags(cache, formatResult);
            // Removes any comma left just before a line break. A typical result is
            // "[BaseSetup]\r\nm_SpeedPercent = 80\r\n[SpdSet]\r\nSpeedUnit = 1,LowAlarmValue =
            // 60\r\n".
            formatResult = formatResult.Replace(",\r\n", "\r\n");
            return formatResult;
        }

        public bool IsDataChanged()
        {
            if (base.IsDataChanged())
            {
                return true;
            }
            // A change in any child marks the whole model changed, even when this model's own
            // values are untouched.
            return AlarmItems.Count(a => a.IsDataChanged()) > 0;
        }

        #endregion
    }
}
