/*
 * Loads the two ACC OFF privacy channel settings from a config string and writes them back as a
 * "[PrivacyManger]" section. Both loading and saving parse strings through the shared
 * GetSrcParamDict, so they see the same keys. FormatParams hands off to SaveIniParams, which emits
 * only keys found in the loaded string and, unless saveAllParams is set, only changed values.
 * LoadParams must run before FormatParams for any entry to be written.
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
    public class PrivacySetModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Set once a non-empty string has been applied; later LoadParams calls are ignored.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// The raw string from LoadParams; SaveIniParams parses it again to find the original keys
        /// and values.
        /// </summary>
        private string _prevCfgStr;

        private string _accOffChnRecord;
        /// <summary>
        /// ACC OFF录像隐私通道
        /// </summary>
        [ParamBlock("PrivacyManger")]
        public string AccOffChnRecord
        {
            get { return _accOffChnRecord; }
            set { RaisePropertyChanged(() => AccOffChnRecord, ref _accOffChnRecord, value); }
        }

        private string _accOffChnDisplayRemote;
        /// <summary>
        /// ACC OFF远程预览隐私通道
        /// </summary>
        [ParamBlock("PrivacyManger")]
        public string AccOffChnDisplayRemote
        {
            get { return _accOffChnDisplayRemote; }
            set { RaisePropertyChanged(() => AccOffChnDisplayRemote, ref _accOffChnDisplayRemote, value); }
        }

        /// <summary>
        /// 加载参数
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded) { return; }
            if (string.IsNullOrEmpty(cfgStr)) { return; }
            // Stored as received, with no control-character stripping.
            _prevCfgStr = cfgStr;
            var keyValues = new Dictionary<string, string>();
            GetSrcParamDict(cfgStr, keyValues);
            // Only public properties whose names match a parsed key are assigned; unmatched keys
            // are ignored.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (!keyValues.ContainsKey(p.Name)) { return; }
                p.SetValue(this, keyValues[p.Name]);
            });
            // Not reached for a null or empty string, so such a call leaves the model open to a
            // later load.
            _hasLoaded = true;
        }

        /// <summary>
        /// 格式化参数
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return SaveIniParams(saveToMulti, saveAllParams);
        }

        /// <summary>
        /// 保存Ini配置
        /// </summary>
        private string SaveIniParams(bool saveToMulti, bool saveAllParams)
        {
            var sb = new StringBuilder();
            // Both properties carry "PrivacyManger", so the cache holds one block with two
            // entries.
            var cache = new Dictionary<string, List<PropertyInfo>>();

            // 获取类型中所有带BlockAttribute属性的属性,并分类缓存
            GetType().GetProperties().ToList().ForEach(p =>
            {
                // Properties without a ParamBlock attribute, or with an empty block name, are
                // skipped.
                if (!(p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() is ParamBlockAttribute att)
                    || string.IsNullOrEmpty(att.ParamBlock))
                {
                    return;
                }
                if (cache.ContainsKey(att.ParamBlock))
                {
                    cache[att.ParamBlock].Add(p);
                    return;
                }
                cache.Add(att.ParamBlock, new List<PropertyInfo> { p });
            });

            // 创建源参数字典
            var srcParams = new Dictionary<string, string>();
            // The original values the current ones are compared against.
            GetSrcParamDict(_prevCfgStr, srcParams);
            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    var propName = p.Name;
                    // Keys absent from the loaded string are never added to the output.
                    if (!srcParams.ContainsKey(propName)) { return; }
                    var propValue = GetObjectPropertyValue(this, p.Name);

                    if (saveAllParams)
                    {
                        sb.Append(propName + " = " + propValue + ",");
                        return;
                    }
                    // Example: loaded "AccOffChnRecord = 1" and now "1,2", the entry becomes
                    // "AccOffChnRecord = 1,2,"; an unchanged value is omitted.
                    if (!srcParams[propName].Equals(propValue))
                    {
                        sb.Append(propName + " = " + propValue + ",");
                    }
                });
                // Removes the trailing comma, or the last line-break character when the section
                // got no entry.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });

            var finalStr = sb.ToString();
            // The section cache is passed along with the text to RemoveEmptyTags, followed by
            // dropping any comma before a line break.
            finalStr = RemoveEmptyTags(cache, finalStr);
            finalStr = finalStr.Replace(",\r\n", "\r\n");
            return finalStr;
        }
    }
}
