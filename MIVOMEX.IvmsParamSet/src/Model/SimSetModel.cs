/*
 * Loads the SIM lock password and lock state from a comma-separated "key = value" string and
 * writes them back as a "[BaseSetup]" section. ModifyPwd reads and writes the base IsChanged flag,
 * and SaveIniParams writes the password only while that flag is true. Other entries follow the
 * same pattern: only keys found in the loaded string are written, and only changed values unless
 * saveAllParams is set. LoadParams must run before FormatParams.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Sim 卡设置
    /// </summary>
    public class SimSetModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Set only after a non-empty string has been parsed; later loads return at once.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// Raw loaded string; SaveIniParams parses it again to find the original keys and values.
        /// </summary>
        private string _prevCfgStr;

        /// <summary>
        /// 修改SIM卡密码; ticked, the password is to be written, so the model counts as changed.
        /// </summary>
        public bool ModifyPwd { get { return IsChanged; } set { IsChanged = value; } }

        private string _lockSimPasswd;
        /// <summary>
        /// 已解锁Sim卡密码
        /// </summary>
        [ParamBlock("BaseSetup")]
        public string LockSimPasswd
        {
            get { return _lockSimPasswd; }
            set { RaisePropertyChanged(() => LockSimPasswd, ref _lockSimPasswd, value); }
        }

        private string _lockSimState;
        /// <summary>
        /// 是否解锁SIM卡
        /// </summary>
        [ParamBlock("BaseSetup")]
        public string LockSimState
        {
            get { return _lockSimState; }
            set { RaisePropertyChanged(() => LockSimState, ref _lockSimState, value); }
        }

        /// <summary>
        /// 载入模型参数
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded) { return; }
            if (string.IsNullOrEmpty(cfgStr)) { return; }
            _prevCfgStr = cfgStr;
            // Entries are split on commas and then on '=', so values cannot contain either
            // character.
            var strAry = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();
            if (!strAry.Any()) { return; }
            strAry.ForEach(s =>
            {
                // An entry with more than one '=' splits into three or more parts and is skipped.
                var keyValue = s.Split('=');
                if (keyValue.Length == 1)
                {
                    // A key with no '=' gets an empty value; Add throws ArgumentException on a
                    // repeated key.
                    keyValues.Add(keyValue.First().Trim(), "");
                }
                else if (keyValue.Length == 2)
                {
                    keyValues.Add(keyValue.First().Trim(), keyValue.Last().Trim());
                }
            });

            // Keys must match property names exactly; keys with no matching property are ignored.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (!keyValues.ContainsKey(p.Name)) { return; }
                p.SetValue(this, keyValues[p.Name]);
            });

            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // Forwards both flags unchanged.
            return SaveIniParams(saveToMulti, saveAllParams);
        }

        /// <summary>
        /// 保存Ini配置
        /// </summary>
        private string SaveIniParams(bool saveToMulti, bool saveAllParams)
        {
            var sb = new StringBuilder();
            var cache = new Dictionary<string, List<PropertyInfo>>(); ;

            // 获取类型中所有带BlockAttribute属性的属性,并分类缓存
            GetType().GetProperties().ToList().ForEach(p =>
            {
                // Properties without the attribute are left out; both SIM properties name
                // "BaseSetup".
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
            GetSrcParamDict(_prevCfgStr, srcParams);
            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    var propName = p.Name;
                    // Checked before the source and change tests, so while ModifyPwd is false the
                    // password is left out even with saveAllParams; with only LockSimState changed
                    // from "0" to "1", the section is "[BaseSetup]" plus "LockSimState = 1".
                    if (!ModifyPwd && propName == "LockSimPasswd") { return; }
                    // Keys absent from the loaded string are never written.
                    if (!srcParams.ContainsKey(propName)) { return; }
                    var propValue = GetObjectPropertyValue(this, p.Name);

                    if (saveAllParams)
                    {
                        sb.Append(propName + " = " + propValue + ",");
                        return;
                    }
                    // Unchanged values are omitted when saveAllParams is false.
                    if (!srcParams[propName].Equals(propValue))
                    {
                        sb.Append(propName + " = " + propValue + ",");
                    }
                });
                // Removes the trailing comma, or the header's last line-break character when
                // nothing was appended.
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
