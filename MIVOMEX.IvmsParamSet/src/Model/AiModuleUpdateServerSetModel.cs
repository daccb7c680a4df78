/*
 * Holds five string settings tagged with the "AiMoudleUpdateServer" block and converts them from
 * and to the same comma-separated key=value text as AdasParamModel. LoadParams parses the text
 * once, keeps it as a baseline and fills same-named properties through reflection. FormatParams
 * then writes a "[AiMoudleUpdateServer]" section holding either every baseline key or only those
 * whose value changed, so it depends on LoadParams having run first.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Each public property declared here carries the same block tag, so any of the five can appear
    /// in the output section when its key is in the baseline.
    /// </summary>
    public class AiModuleUpdateServerSetModel : ModelBase, IOperateParams
    {
        [ParamBlock("AiMoudleUpdateServer")]
        public string AiServerAddr
        {
            get
            {
                return _aiServerAddr;
            }
            set
            {
                // Assignments from LoadParams also pass through this RaisePropertyChanged call, as
                // with every setter in this class.
                this.RaisePropertyChanged(() => AiServerAddr, ref _aiServerAddr, value);
            }
        }
        [ParamBlock("AiMoudleUpdateServer")]
        public string AiServerUser
        {
            get
            {
                return _aiServerUser;
            }
            set
            {
                this.RaisePropertyChanged(() => AiServerUser, ref _aiServerUser, value);
            }
        }
        [ParamBlock("AiMoudleUpdateServer")]
        public string AiServerPwd
        {
            get
            {
                return _aiServerPwd;
            }
            set
            {
                this.RaisePropertyChanged(() => AiServerPwd, ref _aiServerPwd, value);
            }
        }
        [ParamBlock("AiMoudleUpdateServer")]
        public string AiServerPort
        {
            get
            {
                return _aiServerPort;
            }
            set
            {
                this.RaisePropertyChanged(() => AiServerPort, ref _aiServerPort, value);
            }
        }
        [ParamBlock("AiMoudleUpdateServer")]
        public string AiServerPath
        {
            get
            {
                return _aiServerPath;
            }
            set
            {
                this.RaisePropertyChanged(() => AiServerPath, ref _aiServerPath, value);
            }
        }

        private string _aiServerAddr;
        private string _aiServerPath;
        private string _aiServerPort;
        private string _aiServerPwd;
        private string _aiServerUser;
        /// <summary>
        /// _hasLoaded turns LoadParams into a one-time call after its first complete parse;
        /// _prevCfgStr keeps the text that FormatParams compares against.
        /// </summary>
        private bool _hasLoaded;
        private string _prevCfgStr;

        #region Method

        /// <summary>
        /// Same parsing as AdasParamModel.LoadParams but with no try/catch and no default for a
        /// missing key: a repeated key makes Dictionary.Add throw out to the caller after
        /// _prevCfgStr has been replaced and before any property is set.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }
            if (String.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            _prevCfgStr = cfgStr; // 初始化源值
            var cfgList = cfgStr.Split(',').ToList();
            Dictionary<string, string> keyValues = new Dictionary<string, string>();

            if (!cfgList.Any())
            {
                return;
            }

            cfgList.ForEach(s =>
            {
                // A piece without '=' gives an empty value, and one with more than one '=' is
                // skipped.
                var split = s.Split('=');
                if (split.Length == 1)
                {
                    keyValues.Add(split.First().Trim(), "");
                }
                else if (split.Length == 2)
                {
                    keyValues.Add(split.First().Trim(), split.Last().Trim());
                }
            });

            {
                GetType().GetProperties().ToList().ForEach(p =>
                {
                    if (keyValues.ContainsKey(p.Name))
                    {
                        p.SetValue(this, keyValues[p.Name]);
                    }
                });
            }
            _hasLoaded = true;
        }

        /// <summary>
        /// Same output rules as AdasParamModel.FormatParams; e.g. a baseline holding AiServerPort
        /// "8000" with the property now "9000" yields "AiServerPort = 9000" under the header, and
        /// an unchanged port is omitted unless saveAllParams is true.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder sb = new StringBuilder();
            Dictionary<string, List<System.Reflection.PropertyInfo>> cache = new Dictionary<string, List<System.Reflection.PropertyInfo>>();
            GetType().GetProperties().ToList().ForEach(p =>
            {
                ParamBlockAttribute paramBlock = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (paramBlock == null || string.IsNullOrEmpty(paramBlock.ParamBlock))
                {
                    return;
                }
                if (cache.ContainsKey(paramBlock.ParamBlock))
                {
                    cache[paramBlock.ParamBlock].Add(p);
                }
                else
                {
                    List<System.Reflection.PropertyInfo> list = new List<System.Reflection.PropertyInfo>()
                    {
                        p
                    };
                    cache.Add(paramBlock.ParamBlock, list);
                }
            });

            Dictionary<string, string> srcParams = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr, srcParams);

            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine(string.Format("[{0}]", kv.Key));
                kv.Value.ForEach(
                    p =>
                    {
                        var key = p.Name;
                        if (srcParams.ContainsKey(key))
                        {
                            var value = GetObjectPropertyValue(this, p.Name);
                            if (saveAllParams)
                            {
                                sb.Append(key + " = " + value + ",");
                            }
                            else
                            {
                                if (!srcParams[key].Equals(value))
                                {
                                    sb.Append(key + " = " + value + ",");
                                }
                            }
                        }
                    }
                );
                // Removes the trailing comma, or, when no pair was written, the last character of
                // the header's newline, before "\r\n" closes the block.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            string result = sb.ToString();
            result = RemoveEmptyTags(cache, result);
            result = result.Replace(",\r\n", "\r\n");
            return result;
        }
        #endregion Method

    }
}
