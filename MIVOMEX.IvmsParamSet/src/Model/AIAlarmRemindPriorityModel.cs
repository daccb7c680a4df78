/*
 * Holds four alarm voice level settings, all tagged with the AlarmVoiceLevelPara block, and
 * converts them between a device config string and a sectioned save string. LoadParams must run
 * first: it keeps the raw string for later comparison, splits it into key=value pairs and copies
 * each value into the property of the same name, and it does this only on the first call that
 * completes. FormatParams then groups the properties by their ParamBlock attribute, compares each
 * with the value parsed again from the kept string, and writes a [block] header followed by the
 * entries to save.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    public class AIAlarmRemindPriorityModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Set only after a load completes; once true, later LoadParams calls return at once, so an
        /// instance reflects a single config string.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// Raw string from the load; FormatParams parses it again to learn which keys existed and
        /// what their loaded values were.
        /// </summary>
        private string _prevCfgStr;

        private string _level_ADAS;
        [ParamBlock("AlarmVoiceLevelPara")]
        public string Level_ADAS
        {
            get { return _level_ADAS; }
            set { RaisePropertyChanged(() => Level_ADAS, ref _level_ADAS, value); }
        }

        private string _level_DSM;
        [ParamBlock("AlarmVoiceLevelPara")]
        public string Level_DSM
        {
            get { return _level_DSM; }
            set { RaisePropertyChanged(() => Level_DSM, ref _level_DSM, value); }
        }

        private string _level_BSD;
        [ParamBlock("AlarmVoiceLevelPara")]
        public string Level_BSD
        {
            get { return _level_BSD; }
            set { RaisePropertyChanged(() => Level_BSD, ref _level_BSD, value); }
        }

        private string _level_BELT;
        [ParamBlock("AlarmVoiceLevelPara")]
        public string Level_BELT
        {
            get { return _level_BELT; }
            set { RaisePropertyChanged(() => Level_BELT, ref _level_BELT, value); }
        }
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

            var paramList = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();

            if (!paramList.Any())
            {
                return;
            }

            // A segment without '=' becomes a key with an empty value, and a segment with more
            // than one '=' is skipped. Dictionary.Add throws on a repeated key, including two
            // empty segments; that exception leaves this method and _hasLoaded stays false.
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

            // Every public property whose name equals a parsed key receives the raw string, and
            // keys with no such property are ignored. Example: "Level_ADAS = 1, Level_DSM=2" sets
            // Level_ADAS to "1" and Level_DSM to "2", since keys and values are trimmed.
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

        /// <summary>
        /// With saveAllParams every property found in the loaded string is written; otherwise only
        /// those whose current value differs from the loaded one. Properties absent from the loaded
        /// string are never written, even with saveAllParams.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();

            // Maps each ParamBlock name to its properties in GetProperties order; properties
            // without the attribute, or with an empty block name, get no output.
            var cache = new Dictionary<string, List<System.Reflection.PropertyInfo>>();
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
                        var props = new List<System.Reflection.PropertyInfo> { p };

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
                    if (srcParams.ContainsKey(key))
                    {
                        var val = GetObjectPropertyValue(this, p.Name);
                        if (saveAllParams)
                        {
                            sb.Append($"{key} = {val},");
                        }
                        else
                        {
                            // Example: if Level_DSM was loaded as "2" and is now "3", this appends
                            // "Level_DSM = 3,"; an unchanged value appends nothing.
                            if (!srcParams[key].Equals(val))
                            {
                                sb.Append($"{key} = {val},");
                            }
                        }
                    }
                });

                //移除最后一个逗号
                sb.Remove(sb.Length - 1, 1);
                // The preceding Remove drops the comma after the last appended entry; this then
                // ends the block's line.
                sb.Append("\r\n");
            });
            // After RemoveEmptyTags, the Replace strips any comma still left before a line break,
            // so no block line ends with one.
            var saveStr = sb.ToString();
            //移除空的标签
            saveStr = RemoveEmptyTags(cache, saveStr);
            //去掉末尾的逗号
            saveStr = saveStr.Replace(",\r\n", "\r\n");

            return saveStr;
        }
    }
}
