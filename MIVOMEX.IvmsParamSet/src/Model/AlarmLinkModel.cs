/*
 * Parses the alarm-link section of a device configuration string into one parent model plus a list
 * of per-alarm items, and writes changed values back as a bracketed section.
 * AlarmLinkModel.LoadParams splits the comma-separated key = value text, fills its own two
 * properties, and then creates one AlarmLinkItemModel per IO output, per recognised alarm type and
 * one for GPS. It passes each item the same full string, so each item picks out its own pair of
 * keys. FormatParams runs the other way: each item emits its pairs, the parent merges them with
 * its own, and only keys that occur in the loaded string are written back, either all of them or
 * just the changed ones. LoadParams must run before FormatParams, since the parent keeps the
 * loaded string as its baseline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One alarm output plus its log setting, whose configuration keys are not fixed but given by
    /// OutAlias and LogSetAlias, such as IOOut1 and IOOut1LogSet; both aliases must be set before
    /// LoadParams or FormatParams runs.
    /// </summary>
    public class AlarmLinkItemModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Display text only; neither LoadParams nor FormatParams reads it.
        /// </summary>
        public string ParamName { get; set; }

        public string OutAlias { get; set; }

        private string _out;
        /// <summary>
        /// The block name makes the reflection loops below pick this property up; its value is
        /// stored under the key named by OutAlias, not under the property name.
        /// </summary>
        [ParamBlock("AlarmLinkSet")]
        public string Out
        {
            get { return _out; }
            set
            {
                RaisePropertyChanged(() => Out, ref _out, value);
            }
        }

        public string LogSetAlias { get; set; }

        private string _logSet;
        [ParamBlock("AlarmLinkSet")]
        public string LogSet
        {
            get { return _logSet; }
            set
            {
                RaisePropertyChanged(() => LogSet, ref _logSet, value);
            }
        }

        private bool _hasLoaded;
        /// <summary>
        /// Only attributed properties with a non-empty block are assigned, and each is matched to
        /// an alias by substring. For OutAlias HddOut, the property Out matches because HddOut
        /// contains Out, so it takes the value of key HddOut; LogSet fails that test and takes the
        /// value of key HddLogSet. A missing key leaves the property unchanged.
        /// </summary>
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
            // Each comma-separated segment is one key = value pair; a segment without '=' gets an
            // empty value, one with more than one '=' is dropped, and a repeated key makes
            // Dictionary.Add throw.
            var list = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();
            if (!list.Any())
            {
                return;
            }
            list.ForEach(s =>
            {
                var info = s.Split('=');
                if (info.Length == 1)
                {
                    keyValues.Add(info.First().Trim(), "");
                }
                else if (info.Length == 2)
                {
                    keyValues.Add(info.First().Trim(), info.Last().Trim());
                }
            });

            GetType().GetProperties().ToList().ForEach(p =>
            {
                var attr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (attr == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(attr.ParamBlock))
                {
                    return;
                }

                if (OutAlias.Contains(p.Name) && keyValues.ContainsKey(OutAlias))
                {
                    p.SetValue(this, keyValues[OutAlias]);                    
                }
                else if (LogSetAlias.Contains(p.Name) && keyValues.ContainsKey(LogSetAlias))
                {
                    p.SetValue(this, keyValues[LogSetAlias]);                    
                }
            });

            // Set only at the end, so a call that returns early on an empty string leaves the item
            // loadable later.
            _hasLoaded = true;
        }

        /// <summary>
        /// Emits every attributed property as alias = value followed by a comma, changed or not;
        /// the two flags are not used here, because AlarmLinkModel.FormatParams filters against the
        /// loaded string. For GpsFalseOut and GPSLogSet the text looks like 'GpsFalseOut =
        /// 1,GPSLogSet = 0,'.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder sb = new StringBuilder();
            // Groups attributed properties by block name; the two declared in this class share
            // AlarmLinkSet.
            Dictionary<string, List<System.Reflection.PropertyInfo>> cache = new Dictionary<string, List<System.Reflection.PropertyInfo>>();
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var attr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (attr == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(attr.ParamBlock))
                {
                    return;
                }
                if (cache.ContainsKey(attr.ParamBlock))
                {
                    cache[attr.ParamBlock].Add(p);
                }
                else
                {
                    var pList = new List<System.Reflection.PropertyInfo>
                    {
                        p
                    };
                    cache.Add(attr.ParamBlock, pList);
                }
            });
            cache.ToList().ForEach(kv =>
            {
                kv.Value.ForEach(p =>
                {
                    // A property whose name OutAlias contains is written under OutAlias; any other
                    // property in the groups is written under LogSetAlias.
                    if (OutAlias.Contains(p.Name))
                    {
                        sb.Append(OutAlias + " = " + GetObjectPropertyValue(this, p.Name) + ",");
                    }
                    else if (LogSetAlias.Contains(LogSetAlias))
                    {
                        sb.Append(LogSetAlias + " = " + GetObjectPropertyValue(this, p.Name) + ",");
                    }
                });

            });
            return sb.ToString();
        }
    }
    /// <summary>
    /// This class-level block name becomes the section header that FormatParams writes.
    /// </summary>
    [ParamBlock("AlarmLinkSet")]
    public class AlarmLinkModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// The list starts empty and LoadParams fills it; the property has no setter, so the list
        /// reference is fixed after construction.
        /// </summary>
        public AlarmLinkModel()
        {
            AlarmItems = new List<AlarmLinkItemModel>()
            {
               
            };
        }
        public List<AlarmLinkItemModel> AlarmItems { get; }


        private string _bsdDisOut;
        [ParamBlock("AlarmLinkSet")]
        public string BSDDisOut
        {
            get
            {
                return _bsdDisOut;
            }

            set
            {
                RaisePropertyChanged(() => BSDDisOut, ref _bsdDisOut, value);
            }
        }

        private string _videoLossUpLoadDelay;
        [ParamBlock("AlarmLinkSet")]
        public string videoLossUploadDelay
        {
            get
            {
                return _videoLossUpLoadDelay;
            }

            set
            {
                RaisePropertyChanged(() => videoLossUploadDelay, ref _videoLossUpLoadDelay, value);
            }
        }

        /// <summary>
        /// The string passed to the first successful LoadParams; FormatParams uses it to decide
        /// which top-level keys to emit and as the baseline for change detection.
        /// </summary>
        private string _prevCfgStr;
        /// <summary>
        /// Builds the current key = value text from the two top-level properties and every item,
        /// then writes only keys that also occur in the loaded string: all of them when
        /// saveAllParams is true, otherwise only those whose value differs. Example: loaded
        /// 'BSDDisOut = 1,HddOut = 0,HddLogSet = 1' with HddOut now 2 gives '[AlarmLinkSet]' and
        /// 'HddOut = 2'. Needs _prevCfgStr from LoadParams.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder curResult = new StringBuilder();
            var srcParams = new Dictionary<string, string>();
            var curParams = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr, srcParams);

            // A top-level key is included only when its name appears anywhere in the loaded
            // string, using a plain substring test.
            if (_prevCfgStr.Contains("BSDDisOut"))
            {
                curResult.Append("BSDDisOut = " + BSDDisOut + ",");
            }

            if (_prevCfgStr.Contains("videoLossUploadDelay"))
            {
                curResult.Append("videoLossUploadDelay = " + videoLossUploadDelay + ",");
            }

            AlarmItems.ForEach(c =>
            {
                curResult.Append(c.FormatParams(saveToMulti, saveAllParams));
            });

            // Parsing the assembled text back into a dictionary lets parent and item keys be
            // checked against the baseline in the same way.
            GetSrcParamDict(curResult.ToString(), curParams);

            var attr = GetType().GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
            if (attr != null)
            {
                result.AppendLine("[" + attr.ParamBlock + "]");
            }
            foreach (var kv in curParams)
            {
                if (srcParams.ContainsKey(kv.Key))
                {
                    if (saveAllParams)
                    {
                        result.Append(kv.Key + " = " + kv.Value + ",");
                    }
                    else
                    {
                        if (!srcParams[kv.Key].Equals(kv.Value))
                        {
                            result.Append(kv.Key + " = " + kv.Value + ",");
                        }
                    }
                }
            }
            // Drops the last character, normally the comma after the final pair, before ending the
            // line.
            result.Remove(result.Length - 1, 1);
            result.Append("\r\n");

            var tempCfgStr = result.ToString();
            
            // RemoveEmptyTag receives the block name and the text; the Replace then strips any
            // comma left before a line break.
            tempCfgStr = RemoveEmptyTag(attr?.ParamBlock, tempCfgStr);
            tempCfgStr = tempCfgStr.Replace(",\r\n", "\r\n");
            return tempCfgStr;
        }


        public void LoadParams(System.Xml.XmlNode doc)
        {
            
        }

        /// <summary>
        /// Set only after a full load, so a second call cannot append the items again; an early
        /// return on empty input leaves it false.
        /// </summary>
        private bool _hasLoaded;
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

            // Stored before parsing so FormatParams compares against exactly the text that was
            // loaded.
            _prevCfgStr = cfgStr;
            var list = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();
            if (!list.Any())
            {
                return;
            }

            list.ForEach(s =>
            {
                var info = s.Split('=');
                if (info.Length == 1)
                {
                    keyValues.Add(info.First().Trim(), "");
                }
                else if (info.Length == 2)
                {
                    keyValues.Add(info.First().Trim(),info.Last().Trim());
                }
            });

            if (keyValues.ContainsKey("BSDDisOut"))
            {
                BSDDisOut = keyValues["BSDDisOut"];
            }

            if (keyValues.ContainsKey("videoLossUploadDelay"))
            {
                videoLossUploadDelay = keyValues["videoLossUploadDelay"];
            }
            
            //IoOut
            var ioCnt = keyValues.Keys.Count(k=>k.Contains("IOOut")) / 2;
            // The IO count is half the number of keys containing IOOut, since each output has both
            // IOOutN and IOOutNLogSet. For example, keys IOOut1, IOOut1LogSet, IOOut2 and
            // IOOut2LogSet give 4 / 2 = 2 items, named IO-1 and IO-2; an odd count rounds down by
            // integer division.
            for (int i = 1; i <= ioCnt; i++)
            {
                var item = new AlarmLinkItemModel()
                {
                    ParamName = $"IO-{i}",
                    OutAlias = $"IOOut{i}",
                    LogSetAlias = $"IOOut{i}LogSet"
                };
                item.LoadParams(cfgStr);
                AlarmItems.Add(item);
            }
            // An alarm type gets an item only when the loaded string contains its Out key, e.g.
            // MotionOut; its log key is the type name plus LogSet.
            var patterns = new List<string>()
            {
                "Hdd",
                "Speed",
                "GSensor",
                "Motion",
                "VideoLoss",
                "HardWare",
                "FaceFail"
            };
            patterns.ForEach(c =>
            {
                var out1 = $"{c}Out";
                if (cfgStr.Contains(out1))
                {
                    var alarmitem = new AlarmLinkItemModel()
                    {
                        ParamName = ResourceHelper.FindKey(c),
                        OutAlias = out1,
                        LogSetAlias = $"{c}LogSet"
                    };
                    alarmitem.LoadParams(cfgStr);
                    AlarmItems.Add(alarmitem);
                }
            });
            // The GPS item is always added, after the IO and type items, and uses the key
            // GPSLogSet; its properties stay unassigned when those keys are absent.
            var gpsAlarmItem = new AlarmLinkItemModel()
            {
                ParamName = ResourceHelper.FindKey("GpsFalse"),
                OutAlias = "GpsFalseOut",
                LogSetAlias = "GPSLogSet"
            };
            gpsAlarmItem.LoadParams(cfgStr);
            AlarmItems.Add(gpsAlarmItem);

            _hasLoaded = true;
        }

        /// <summary>
        /// Reports a change when the base check does, or otherwise when at least one item reports
        /// one.
        /// </summary>
        public bool IsDataChanged()
        {
            if (!base.IsDataChanged())
            {
                return AlarmItems.Count(a => a.IsDataChanged()) > 0;
            }

            return true;
        }
    }
}
