/*
 * Holds trace and log settings for five applications, all in the AppLog section, and converts them
 * to and from the device's comma-separated key = value text. LoadParams parses the string, assigns
 * properties by matching names and keeps the string. FormatParams compares current values against
 * that kept string and writes an '[AppLog]' section containing only keys that were loaded, either
 * all of them or just the changed ones. FormatParams therefore needs a prior successful
 * LoadParams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    public class AppLogSetModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Each setting is stored as a string; the setter passes the backing field by ref to
        /// RaisePropertyChanged, so ModelBase carries out the assignment and the change notice.
        /// </summary>
        private string _mainAppTrace;
        /// <summary>
        /// All ten settings carry the AppLog block, so FormatParams writes them into one section.
        /// </summary>
        [ParamBlock("AppLog")]
        public string MainAppTrace
        {
            get
            {
                return _mainAppTrace;
            }
            set
            {
                RaisePropertyChanged(() => MainAppTrace, ref _mainAppTrace, value);
            }
        }
        private string _mainAppLog;
        [ParamBlock("AppLog")]
        public string MainAppLog
        {
            get
            {
                return _mainAppLog;
            }
            set
            {
                RaisePropertyChanged(() => MainAppLog, ref _mainAppLog, value);
            }
        }

        private string _bBAppTrace;
        [ParamBlock("AppLog")]
        public string BBAppTrace
        {
            get
            {
                return _bBAppTrace;
            }
            set
            {
                RaisePropertyChanged(() => BBAppTrace, ref _bBAppTrace, value);
            }
        }
        private string _bBAppLog;
        [ParamBlock("AppLog")]
        public string BBAppLog
        {
            get
            {
                return _bBAppLog;
            }
            set
            {
                RaisePropertyChanged(() => BBAppLog, ref _bBAppLog, value);
            }
        }
        private string _guiAppTrace;
        [ParamBlock("AppLog")]
        public string GuiAppTrace
        {
            get
            {
                return _guiAppTrace;
            }
            set
            {
                RaisePropertyChanged(() => GuiAppTrace, ref _guiAppTrace, value);
            }
        }

        private string _guiAppLog;
        [ParamBlock("AppLog")]
        public string GuiAppLog
        {
            get
            {
                return _guiAppLog;
            }
            set
            {
                RaisePropertyChanged(() => GuiAppLog, ref _guiAppLog, value);
            }
        }

        private string _taxiAppTrace;
        [ParamBlock("AppLog")]
        public string TaxiAppTrace
        {
            get
            {
                return _taxiAppTrace;
            }
            set
            {
                RaisePropertyChanged(() => TaxiAppTrace, ref _taxiAppTrace, value);
            }
        }

        private string _taxiAppLog;
        [ParamBlock("AppLog")]
        public string TaxiAppLog
        {
            get
            {
                return _taxiAppLog;
            }
            set
            {
                RaisePropertyChanged(() => TaxiAppLog, ref _taxiAppLog, value);
            }
        }

        private string _netAppTrace;
        [ParamBlock("AppLog")]
        public string NetAppTrace
        {
            get
            {
                return _netAppTrace;
            }
            set
            {
                RaisePropertyChanged(() => NetAppTrace, ref _netAppTrace, value);
            }
        }

        private string _netAppLog;
        [ParamBlock("AppLog")]
        public string NetAppLog
        {
            get
            {
                return _netAppLog;
            }
            set
            {
                RaisePropertyChanged(() => NetAppLog, ref _netAppLog, value);
            }
        }

        private bool _hasLoaded;
        /// <summary>
        /// A segment without '=' is stored with an empty value, and one with more than one '=' is
        /// skipped; a key that appears twice makes Dictionary.Add throw before any property is set.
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

            // Kept before parsing so that FormatParams compares against the exact text that was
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
            // Every public property whose name equals a key is assigned, including any without the
            // AppLog attribute; keys with no matching property are ignored.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (keyValues.ContainsKey(p.Name))
                {
                    p.SetValue(this, keyValues[p.Name]);
                }
            });
            
            // Set last, so an empty input leaves the model loadable, while any call after a
            // successful load returns at once.
            _hasLoaded = true;
        }

        private string _prevCfgStr;
        /// <summary>
        /// Returns text such as '[AppLog]' followed by 'NetAppLog = 1' on the next line. A property
        /// is written only if its name was a key in the loaded string. With saveAllParams it is
        /// always written; otherwise it is written only when the loaded value differs from the
        /// current one. Example: loaded 'MainAppLog = 0,NetAppLog = 0' with NetAppLog set to 1
        /// gives only NetAppLog = 1.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder sb = new StringBuilder();
            // Maps each block name to its attributed properties; properties with no attribute or
            // an empty block name are left out.
            Dictionary<string, List<PropertyInfo>> cache = new Dictionary<string, List<PropertyInfo>>();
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
                    var pList = new List<PropertyInfo>
                    {
                        p
                    };
                    cache.Add(attr.ParamBlock, pList);
                }
            });
            Dictionary<string, string> srcParams = new Dictionary<string, string>();
            // The kept load string becomes the baseline dictionary for the comparison below.
            GetSrcParamDict(_prevCfgStr, srcParams);
            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    var k = p.Name;
                    if (srcParams.ContainsKey(k))
                    {
                        var v = GetObjectPropertyValue(this, p.Name);
                        if (saveAllParams)
                        {
                            sb.Append(k + " = " + v + ",");
                        }
                        else
                        {
                            if (!srcParams[k].Equals(v))
                            {
                                sb.Append(k + " = " + v + ",");
                            }
                        }
                    }
                });
                // Removes the group's last character, normally the comma after its final pair,
                // before ending the line.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            var tempCfgStr = sb.ToString();
            // RemoveEmptyTags receives the groups and the text; after that, any comma left before
            // a line break is dropped.
            tempCfgStr = RemoveEmptyTags(cache, tempCfgStr);
            tempCfgStr = tempCfgStr.Replace(",\r\n", "\r\n");
            return tempCfgStr;
        }
    }
}
