/*
 * Holds the two upload settings of the IVMSParaSet block and moves them between a flat
 * comma-separated "key = value" string and an INI-style section. LoadParams parses the string
 * once, keeps it in _prevCfgStr, and copies each value onto the public property of the same name.
 * FormatParams then writes a "[block]" header per ParamBlock name, followed only by keys that were
 * in that stored string and, by default, only those whose value has since changed. LoadParams must
 * therefore run before FormatParams for any entry to be written.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    public class IVMSParaSetModel : ModelBase, IOperateParams
    {
        private string _ivmsAttachUpload;

        [ParamBlock("IVMSParaSet")]
        public string IVMSAttachUpload { get => _ivmsAttachUpload; set => RaisePropertyChanged(() => IVMSAttachUpload, ref _ivmsAttachUpload, value); }
        private string _ivmsAlarmInfoUpload;

        [ParamBlock("IVMSParaSet")]
        public string IVMSAlarmInfoUpload { get => _ivmsAlarmInfoUpload; set => RaisePropertyChanged(() => IVMSAlarmInfoUpload, ref _ivmsAlarmInfoUpload, value); }
        /// <summary>
        /// Config string from the last successful load, used by FormatParams as the baseline for
        /// change detection.
        /// </summary>
        private string _prevCfgStr;

        /// <summary>
        /// Set only at the end of a full parse, so a call with null or empty input leaves the model
        /// free to load later, while every call after a successful load is ignored.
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

            _prevCfgStr = cfgStr;
            // Each comma-separated piece is one entry, e.g. "IVMSAttachUpload = 1,
            // IVMSAlarmInfoUpload = 0" gives keys IVMSAttachUpload and IVMSAlarmInfoUpload with
            // values "1" and "0" after trimming.
            var lsSrcParams = cfgStr.Split(',').ToList();
            var lsSrcParamDict = new Dictionary<string, string>();
            if (!lsSrcParams.Any())
            {
                return;
            }
            lsSrcParams.ForEach(s =>
            {
                // A piece without '=' maps its trimmed key to an empty value, a piece with more
                // than one '=' is skipped, and Dictionary.Add throws if the same trimmed key
                // appears twice.
                string[] values = s.Split('=');
                if (values.Length == 1)
                {
                    lsSrcParamDict.Add(values.First().Trim(), "");
                    return;
                }
                else if (values.Length == 2)
                {

                    lsSrcParamDict.Add(values.First().Trim(), values.Last().Trim());
                }
            });
            // Keys are matched by exact, case-sensitive name against the runtime type's public
            // properties; keys with no matching property are ignored.
            base.GetType().GetProperties().ToList().ForEach(p =>
            {
                if (lsSrcParamDict.ContainsKey(p.Name))
                {
                    p.SetValue(this, lsSrcParamDict[p.Name]);
                }
            });
            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            // Groups properties by the block name of their ParamBlock attribute; properties
            // without one, or with an empty name, are never written.
            var cache = new Dictionary<string, List<PropertyInfo>>();
            base.GetType().GetProperties().ToList().ForEach(p =>
            {
                var attrib = p.GetCustomAttributes(typeof(ParamBlockAttribute), false)
                            .FirstOrDefault() as ParamBlockAttribute;
                if (attrib == null || string.IsNullOrEmpty(attrib.ParamBlock)) return;

                if (cache.ContainsKey(attrib.ParamBlock))
                {
                    cache[attrib.ParamBlock].Add(p);
                }
                else
                {
                    var lsPInfo = new List<PropertyInfo> { p };
                    cache.Add(attrib.ParamBlock, lsPInfo);
                }
            });

            var srcParams = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr, srcParams);

            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    var key = p.Name;
                    // Only keys present in the stored string are written; with saveAllParams every
                    // such key is written, otherwise only those whose current value no longer
                    // equals the stored one, e.g. stored "1" and current "2" gives
                    // "IVMSAttachUpload = 2,".
                    if (srcParams.ContainsKey(key))
                    {
                        var val = GetObjectPropertyValue(this, p.Name);
                        if (saveAllParams)
                        {
                            sb.Append(key + " = " + val + ",");
                        }
                        else if (!srcParams[key].Equals(val))
                        {
                            sb.Append(key + " = " + val + ",");
                        }
                    }
                });
                // Drops the last character, which is the trailing comma when at least one entry of
                // this block was written.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            var result = sb.ToString();
            result = RemoveEmptyTags(cache, result);
            // Any comma still left before a line break is removed so each block line ends cleanly.
            return result.Replace(",\r\n", "\r\n");
        }
    }
}
