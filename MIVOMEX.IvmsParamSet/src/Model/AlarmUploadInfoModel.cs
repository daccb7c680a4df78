/*
 * Holds four channel settings of the AlarmUploadInfo section, loads them from a comma-separated
 * key = value string and writes them back as a bracketed section. LoadParams parses the string and
 * keeps it. FormatParams reads that kept string as its baseline, so it must run after a successful
 * load. Only keys found in the loaded string are written, either all of them or just those whose
 * value changed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    public class AlarmUploadInfoModel : ModelBase, IOperateParams
    {
        private string _adasSnapChn;

        /// <summary>
        /// The block name places the property under the [AlarmUploadInfo] header written by
        /// FormatParams.
        /// </summary>
        [ParamBlock("AlarmUploadInfo")]
        public string AdasSnapChn
        {
            get
            {
                return _adasSnapChn;
            }
            set
            {
                RaisePropertyChanged(() => AdasSnapChn, ref _adasSnapChn, value);
            }
        }

        private string _adasRecordChn;

        [ParamBlock("AlarmUploadInfo")]
        public string AdasRecordChn
        {
            get
            {
                return _adasRecordChn;
            }
            set
            {
                RaisePropertyChanged(() => AdasRecordChn, ref _adasRecordChn, value);
            }
        }

        private string _dsmSnapChn;

        [ParamBlock("AlarmUploadInfo")]
        public string DsmSnapChn
        {
            get
            {
                return _dsmSnapChn;
            }
            set
            {
                RaisePropertyChanged(() => DsmSnapChn, ref _dsmSnapChn, value);
            }
        }

        private string _dsmRecordChn;

        [ParamBlock("AlarmUploadInfo")]
        public string DsmRecordChn
        {
            get
            {
                return _dsmRecordChn;
            }
            set
            {
                RaisePropertyChanged(() => DsmRecordChn, ref _dsmRecordChn, value);
            }
        }

        private bool _hasLoaded;
        /// <summary>
        /// Assigns any public property whose name equals a parsed key, attributed or not. Segments
        /// without '=' give an empty value, segments with several '=' are dropped, and a repeated
        /// key makes Dictionary.Add throw. The flag is set only at the end, so any call after a
        /// successful load does nothing.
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

            _prevCfgStr = cfgStr;
            var list = cfgStr.Split(',').ToList();
            if (!list.Any())
            {
                return;
            }
            var keyValues = new Dictionary<string, string>();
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
               if (keyValues.ContainsKey(p.Name))
               {
                   p.SetValue(this, keyValues[p.Name]);
               }
            });
            _hasLoaded = true;
        }

        /// <summary>
        /// The string from the successful LoadParams, used as the baseline for change detection.
        /// </summary>
        private string _prevCfgStr;
        /// <summary>
        /// Groups attributed properties by block, writes one '[block]' line per group, then pairs
        /// for keys in the baseline. Example: loaded 'AdasSnapChn = 1,DsmSnapChn = 2' with
        /// AdasSnapChn now 3 gives '[AlarmUploadInfo]' and 'AdasSnapChn = 3'; with saveAllParams it
        /// would also write 'DsmSnapChn = 2'.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder sb = new StringBuilder();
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
                // Removes the group's last character, normally its trailing comma, then ends the
                // line.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            var tempCfgStr = sb.ToString();
            // RemoveEmptyTags gets the block groups along with the text; after that, any comma
            // left before a line break is stripped.
            tempCfgStr = RemoveEmptyTags(cache, tempCfgStr);
            tempCfgStr = tempCfgStr.Replace(",\r\n", "\r\n");
            return tempCfgStr;
        }
    }
}
