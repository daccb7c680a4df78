/*
 * Loads the WifiSet parameter block from a comma-separated key=value string and writes back only
 * what changed. LoadParams runs once. It copies values whose keys match public property names by
 * reflection, then splits the text from the first EncryptSw onward into equal-sized slices, one
 * WifiSetItemModel per hotspot. FormatParams rebuilds the current key/value list from this model
 * and its hotspots, compares it with the string kept from loading, and emits a [WifiSet] section.
 * Keys missing from the loaded string are never written, so LoadParams must run before
 * FormatParams.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Modules.Device.Interface;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    public class WifiSetModel : ModelBase, IOperateParams
    {
        #region private fields

        private string _ap;
        private string _extSSID;
        /// <summary>
        /// Set after a string load completes. Later LoadParams calls then return at once, so
        /// hotspots are never added twice.
        /// </summary>
        private bool _hasLoaded;
        private string _isMultiHotSpot;
        private string _isOpen;
        private string _pwd;
        private string _moduleType;
        /// <summary>
        /// The loaded string, kept as the baseline that FormatParams compares against. It stays
        /// null if no non-empty string was loaded.
        /// </summary>
        private string _prevCfgStr;

        #endregion private fields

        public WifiSetModel()
        {
            // Starts empty so FormatParams and IsDataChanged can iterate it before any hotspot is
            // loaded.
            Wifis = new List<WifiSetItemModel>();
        }

        #region public properties

        public List<WifiSetItemModel> Wifis { get; set; }

        [ParamBlock("WifiSet")]
        public string isOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                RaisePropertyChanged(() => isOpen, ref _isOpen, value);
            }
        }

        [ParamBlock("WifiSet")]
        public string ModuleType
        {
            get
            {
                return _moduleType;
            }
            set
            {
                RaisePropertyChanged(() => ModuleType, ref _moduleType, value);
            }
        }

        [ParamBlock("WifiSet")]
        public string IsMultiHotSpot
        {
            get
            {
                return _isMultiHotSpot;
            }
            set
            {
                RaisePropertyChanged(() => IsMultiHotSpot, ref _isMultiHotSpot, value);
            }
        }

        [ParamBlock("WifiSet")]
        public string ExtSSID
        {
            get
            {
                return _extSSID;
            }
            set
            {
                RaisePropertyChanged(() => ExtSSID, ref _extSSID, value);
            }
        }

        [ParamBlock("WifiSet")]
        public string Ap
        {
            get
            {
                return _ap;
            }
            set
            {
                RaisePropertyChanged(() => Ap, ref _ap, value);
            }
        }

        [ParamBlock("WifiSet")]
        public string Pwd
        {
            get
            {
                return _pwd;
            }
            set
            {
                RaisePropertyChanged(() => Pwd, ref _pwd, value);
            }
        }

        #endregion public properties

        #region IOperateParams member

        /// <summary>
        /// XML input is ignored, since this model loads only from the comma-separated string.
        /// </summary>
        public void LoadParams(System.Xml.XmlNode doc)
        { }

        public void LoadParams(string cfgStr)
        {
            if (string.IsNullOrEmpty(cfgStr))
                return;
            if (_hasLoaded) return;
            _prevCfgStr = cfgStr;
            var paramList = cfgStr.Split(',').ToList();
            if (paramList.Count < 1) return;
            // Keys are trimmed and matched case-sensitively. Dictionary.Add throws if the same key
            // appears twice anywhere in the string, hotspot fields included, and that exception
            // leaves _hasLoaded false.
            var keyValues = new Dictionary<string, string>();
            paramList.ForEach(s =>
            {
                // An entry with no '=' gets an empty value. Only the first '=' splits key from
                // value, so a value containing '=' loads whole.
                var item = s.Split(new[] { '=' }, 2);
                if (item.Length == 1)
                {
                    keyValues.Add(item.First().Trim(), ""); ;
                }
                else if (item.Length == 2)
                {
                    keyValues.Add(item.First().Trim(), item.Last().Trim());
                }
            });
            // Every public property whose name equals a key receives that string, so the key for
            // isOpen must be spelled with a lowercase i.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (keyValues.ContainsKey(p.Name))
                {
                    p.SetValue(this, keyValues[p.Name]);
                }
            });
            var index = cfgStr.IndexOf("EncryptSw", StringComparison.Ordinal);
            if (index < 0)
            {
                _hasLoaded = true;
                return;
            }
            // The substring starts at the first EncryptSw itself. Any text before it in the same
            // entry is dropped, and the first slice begins with that entry.
            var extWifiParams = cfgStr.Substring(index).Split(',').ToList();
            var count = extWifiParams.Count(p => p.Contains("EncryptSw"));
            // Each hotspot is assumed to have the same number of fields. For example, 12 entries
            // before any search result ("SSID 0", "SignalLevel") with 3 "EncryptSw" give 4 fields
            // each: entries 0-3, 4-7 and 8-11. With 13 entries the last one is ignored.
            var hotspotParamCount = extWifiParams.FindIndex(p => p.StartsWith("SSID 0") || p.Contains("SignalLevel"));
            if (hotspotParamCount < 0)
            {
                hotspotParamCount = extWifiParams.Count;
            }
            // Integer division. count is at least 1 here, because the substring's first entry
            // contains EncryptSw, so this never divides by zero.
            var sub = hotspotParamCount / count;
            var sb = new StringBuilder();
            for (int m = 1; m <= count; m++)
            {
                sb.Clear();
                var startIndex = sub * (m - 1);
                for (var i = 0; i < sub; i++)
                {
                    sb.Append(extWifiParams[startIndex + i]);
                    sb.Append(",");
                }
                // Drops the trailing comma left by the inner loop before the slice goes to the
                // hotspot.
                sb.Remove(sb.Length - 1, 1);
                var wifiItem = new WifiSetItemModel
                {
                    Index = m - 1,
                    WifiName = $"IntSSID-{m}"
                };
                // Each hotspot parses its own slice. Index is zero-based while WifiName numbers
                // from 1, so the second hotspot gets Index 1 and the name IntSSID-2.
                wifiItem.LoadParams(sb.ToString());
                Wifis.Add(wifiItem);
            }

            _hasLoaded = true;
        }

        public string FormatParams(bool saveAllParams = false)
        {
            var sbCurrent = new StringBuilder();
            var sb = new StringBuilder();
            var blockName = "[WifiSet]";
            sb.AppendLine(blockName);
            // Only properties tagged with ParamBlock are written, so Wifis itself is skipped and
            // hotspots contribute through their own FormatParams.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var attr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (attr == null || string.IsNullOrEmpty(attr.ParamBlock)) return;
                var pValue = GetObjectPropertyValue<WifiSetModel>(this, p.Name);
                sbCurrent.Append($"{p.Name} = {pValue},");
            });
            Wifis.ForEach(c =>
            {
                sbCurrent.Append(c.FormatParams(saveAllParams));
            });
            // Removes the final character, which is the trailing comma when no hotspot output
            // follows.
            sbCurrent.Remove(sbCurrent.Length - 1, 1);
            var srcParams = new Dictionary<string, string>();
            var currentParams = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr, srcParams);
            GetSrcParamDict(sbCurrent.ToString(), currentParams);
            // Only keys present in the loaded baseline are emitted. With saveAllParams every such
            // key is written; otherwise only keys whose text differs by ordinal comparison.
            foreach (var item in currentParams)
            {
                if (srcParams.ContainsKey(item.Key))
                {
                    if (saveAllParams)
                    {
                        sb.Append($"{item.Key} = {item.Value},");
                    }
                    else if (!srcParams[item.Key].Equals(item.Value))
                    {
                        sb.Append($"{item.Key} = {item.Value},");
                    }

                }
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append("\r\n");
            var paramStr = sb.ToString();
            paramStr = RemoveEmptyTag("WifiSet", paramStr);
            paramStr = paramStr.Replace(",\r\n", "\r\n");
            return paramStr;
        }

        public bool IsDataChanged()
        {
            // Count runs IsDataChanged on every hotspot. Any hotspot reporting a change, or a
            // change in this model's own tracked state, makes the result true.
            return Wifis.Count(c => c.IsDataChanged()) > 0 || base.IsDataChanged();
        }
        #endregion IOperateParams member
    }
}
