/*
 * Holds the automatic snapshot settings TimeInterval, Enable and Channel, all in the AutoSnapPara
 * block, and moves them between a device config string and a save string. LoadParams(string) keeps
 * the raw string, parses comma-separated key=value pairs and sets each property of the same name,
 * once per instance; any exception there is logged instead of thrown. FormatParams relies on that
 * kept string and emits an [AutoSnapPara] header with the entries that existed in the loaded
 * string, either all of them or only the changed ones.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace MIVOMEX.ParamSet.Model
{
    public class AutoSnapParaModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Guards LoadParams: true only after a full load without exceptions, after which later
        /// strings are ignored.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// Kept for FormatParams, which parses it again to get each key's loaded value; null until
        /// a non-empty string is passed.
        /// </summary>
        private string _prevCfgStr;

        private string _timeInterval;
        [ParamBlock("AutoSnapPara")]
        public string TimeInterval
        {
            get { return _timeInterval; }
            set{RaisePropertyChanged(()=>TimeInterval,ref _timeInterval,value);}
        }

        private string _enable;
        [ParamBlock("AutoSnapPara")]
        public string Enable
        {
            get { return _enable; }
            set{RaisePropertyChanged(()=>Enable,ref _enable,value);}
        }

        private string _channel;
        [ParamBlock("AutoSnapPara")]
        public string Channel
        {
            get { return _channel; }
            set{RaisePropertyChanged(()=>Channel,ref _channel,value);}
        }

        public void LoadParams(XmlNode doc)
        {

        }

        /// <summary>
        /// Exceptions, such as Dictionary.Add rejecting a key that appears twice, are caught below;
        /// _hasLoaded then stays false, so a later call parses again, although _prevCfgStr already
        /// holds the string that failed.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            try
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

                var paramList = cfgStr.Split(',').ToList();
                var keyValues = new Dictionary<string, string>();

                if (!paramList.Any())
                {
                    return;
                }

                // A segment without '=' maps its key to an empty value; one with two or more '='
                // is dropped. Keys and values are trimmed, so " Channel = 2 " stores Channel as
                // "2".
                paramList.ForEach(s =>
                {
                    var kv = s.Split('=');

                    if (kv.Length == 1)
                    {
                        keyValues.Add(kv.First().Trim(), "");
                    }
                    else if (kv.Length == 2)
                    {
                        keyValues.Add(kv.First().Trim(), kv.Last().Trim());
                    }
                });

                // Example: "Enable=1,Channel=2" sets Enable to "1" and Channel to "2" and leaves
                // TimeInterval as it was; parsed keys with no public property of that name are
                // ignored.
                var fieldProps = GetType().GetProperties().ToList();

                fieldProps.ForEach(p =>
                {
                    if (keyValues.ContainsKey(p.Name))
                    {
                        p.SetValue(this, keyValues[p.Name]);
                    }
                });

                _hasLoaded = true;
            }
            catch (Exception ex)
            {
                // Only the message is logged, after a fixed prefix; the caller gets no sign that
                // loading failed.
                CommonHelper.LogDebug("Auto_Snap parm Log "+ex.Message); 
            }
          
        }

        /// <summary>
        /// With saveAllParams every property present in the loaded string is written; without it,
        /// only those whose value now differs. Keys missing from the loaded string are never
        /// written.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();

            // Block name to its properties; all three properties here share AutoSnapPara, so one
            // header is written.
            var cache = new Dictionary<string, List<PropertyInfo>>();
            var fieldProps = GetType().GetProperties().ToList();

            //按照参数块分组
            fieldProps.ForEach(p =>
            {
                if (p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() is ParamBlockAttribute a && !string.IsNullOrEmpty(a.ParamBlock))
                {
                    if (cache.ContainsKey(a.ParamBlock))
                    {
                        cache[a.ParamBlock].Add(p);
                    }
                    else
                    {
                        var props = new List<PropertyInfo> { p };

                        cache.Add(a.ParamBlock, props);
                    }
                }
            });

            var srcParams = new Dictionary<string, string>();

            //获取原始配置值
            GetSrcParamDict(_prevCfgStr, srcParams);

            //按组拼接对应的参数
            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");

                kv.Value.ForEach(p =>
                {
                    var key = p.Name;
                    // Example: TimeInterval loaded as 30 and now 60 appends "TimeInterval = 60,",
                    // while unchanged Enable and Channel append nothing unless saveAllParams is
                    // set.
                    if (srcParams.ContainsKey(key))
                    {
                        var val = GetObjectPropertyValue(this, p.Name);
                        if (saveAllParams)
                        {
                            sb.Append($"{key} = {val},");
                        }
                        else
                        {
                            if (!srcParams[key].Equals(val))
                            {
                                sb.Append($"{key} = {val},");
                            }
                        }
                    }
                });

                //移除最后一个逗号
                sb.Remove(sb.Length - 1, 1);
                // Closes the block line after the preceding Remove has cut the comma of the last
                // appended entry.
                sb.Append("\r\n");
            });
            // The text then passes through RemoveEmptyTags together with the grouping, and any
            // comma still standing before a line break is removed.
            var saveStr = sb.ToString();
            //移除空的标签
            saveStr = RemoveEmptyTags(cache, saveStr);
            //去掉末尾的逗号
            saveStr = saveStr.Replace(",\r\n", "\r\n");

            return saveStr;
        }
    }
}
