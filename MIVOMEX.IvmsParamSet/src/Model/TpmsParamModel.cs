/*
 * Holds the TPMS settings as string properties and uses the same load-once, write-back scheme as
 * the ADAS/DSM model. LoadParams splits a comma-separated key=value string onto matching public
 * properties. FormatParams writes those properties back under a [TpmsPara] header. _prevCfgStr
 * links the two calls, since FormatParams takes its list of keys from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Utilities;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    ///     终端TPMS参数
    /// </summary>
    public class TpmsParamModel : ModelBase, IOperateParams
    {
        //是否已经加载参数 避免切换页面重复读取
        private bool _hasLoaded;
        /// <summary>
        /// Last non-empty text passed to LoadParams, kept even if parsing then throws; FormatParams
        /// hands it to GetSrcParamDict to learn which keys to write.
        /// </summary>
        private string _prevCfgStr;

        #region 属性对应参数配置文件

        /// <summary>
        /// The properties shown here all use the TpmsPara block name, so they fall into one section
        /// of the output. Each setter raises change notification through RaisePropertyChanged.
        /// </summary>
        [ParamBlock("TpmsPara")]
        public string TireModule
        {
            get { return _tireModule; }
            set { RaisePropertyChanged(() => TireModule, ref _tireModule, value); }
        }

        [ParamBlock("TpmsPara")]
        public string TireUnit
        {
            get { return _tireUnit; }
            set { RaisePropertyChanged(() => TireUnit, ref _tireUnit, value); }
        }

        [ParamBlock("TpmsPara")]
        public string NormalPressure
        {
            get { return _normalPressure; }
            set { RaisePropertyChanged(() => NormalPressure, ref _normalPressure, value); }
        }

        [ParamBlock("TpmsPara")]
        public string PressureAbnormalLmt
        {
            get { return _pressureAbnormalLmt; }
            set { RaisePropertyChanged(() => PressureAbnormalLmt, ref _pressureAbnormalLmt, value); }
        }

        [ParamBlock("TpmsPara")]
        public string SlowFlowLmt
        {
            get { return _slowFlowLmt; }
            set { RaisePropertyChanged(() => SlowFlowLmt, ref _slowFlowLmt, value); }
        }

        [ParamBlock("TpmsPara")]
        public string LowPressureLmt
        {
            get { return _lowPressureLmt; }
            set { RaisePropertyChanged(() => LowPressureLmt, ref _lowPressureLmt, value); }
        }
        [ParamBlock("TpmsPara")]
        public string HighPressureLmt
        {
            get { return _highPressureLmt; }
            set { RaisePropertyChanged(() => HighPressureLmt, ref _highPressureLmt, value); }
        }
        [ParamBlock("TpmsPara")]
        public string HighTempLmt
        {
            get { return _highTempLmt; }
            set { RaisePropertyChanged(() => HighTempLmt, ref _highTempLmt, value); }
        }
        [ParamBlock("TpmsPara")]
        public string VoltageLmt
        {
            get { return _voltageLmt; }
            set { RaisePropertyChanged(() => VoltageLmt, ref _voltageLmt, value); }
        }
        /// <summary>
        /// Like the other values, this stays a string; nothing here checks that it is numeric, so
        /// any loaded or typed text is written back as is.
        /// </summary>
        [ParamBlock("TpmsPara")]
        public string RptTimeInterval
        {
            get { return _rptTimeInterval; }
            set { RaisePropertyChanged(() => RptTimeInterval, ref _rptTimeInterval, value); }
        }

        #endregion

        #region IOperateParams

        /// <summary>
        /// Runs once per instance: after a successful load, further calls return at once, while
        /// empty input or an exception leaves _hasLoaded false.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            try
            {
                if (_hasLoaded)
                    return;
                if (string.IsNullOrEmpty(cfgStr))
                    return;
                _prevCfgStr = cfgStr;
                var arr = cfgStr.Split(',').ToList();
                var dict = new Dictionary<string, string>();
                if (!arr.Any()) return;
                arr.ForEach(s =>
                {
                    // "TireUnit=1" gives TireUnit to "1", a bare "TireUnit" gives an empty value,
                    // and "a=b=c" is skipped; a repeated key makes Add throw before any property
                    // is set.
                    var tmpStr = s.Split('=');
                    if (tmpStr.Length == 1)
                    {
                        dict.Add(tmpStr.First().Trim(), "");
                    }
                    else if (tmpStr.Length == 2)
                    {
                        dict.Add(tmpStr.First().Trim(), tmpStr.Last().Trim());
                    }
                });
                // Only public properties whose names match a key exactly are assigned; unknown
                // keys are ignored.
                GetType().GetProperties().ToList().ForEach(p =>
                {
                    if (dict.ContainsKey(p.Name))
                    {
                        p.SetValue(this, dict[p.Name]);
                    }
                });
                _hasLoaded = true;
            }
            catch (Exception e)
            {
                // The message is logged and swallowed, so callers cannot tell a failed load from a
                // successful one.
                CommonHelper.LogDebug(e.Message);
            }
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            var cache = new Dictionary<string, List<PropertyInfo>>();
            // Groups properties by ParamBlock name; a property without the attribute is neither
            // grouped nor written.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var att = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (att == null || string.IsNullOrEmpty(att.ParamBlock))
                    return;
                if (cache.ContainsKey(att.ParamBlock))
                {
                    cache[att.ParamBlock].Add(p);
                }
                else
                {
                    var tl = new List<PropertyInfo> { p };
                    cache.Add(att.ParamBlock, tl);
                }
            });
            var srcParams = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr, srcParams);
            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    var k = p.Name;
                    // A key is written only if srcParams has it. Without saveAllParams, its value
                    // must also differ: for example, NormalPressure loaded as "8" and edited to
                    // "9" yields "NormalPressure = 9".
                    if (srcParams.ContainsKey(k))
                    {
                        var val = GetObjectPropertyValue(this, p.Name);
                        if (saveAllParams)
                        {
                            sb.Append(k + " = " + val + ",");
                        }
                        else
                        {
                            if (!srcParams[k].Equals(val))
                                sb.Append(k + " = " + val + ",");
                        }
                    }
                });
                // Removes the last pair's trailing comma; when no pair was written, this cuts into
                // the header's line break instead.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            var ret = sb.ToString();
            // After RemoveEmptyTags, any comma left before a line break is stripped.
            ret = RemoveEmptyTags(cache, ret);
            ret = ret.Replace(",\r\n", "\r\n");
            return ret;
        }

        #endregion

        #region 字段

        /// <summary>
        /// Backing fields, set only through the property setters that LoadParams reaches by
        /// reflection.
        /// </summary>
        private string _tireModule;
        private string _tireUnit;
        private string _normalPressure;
        private string _pressureAbnormalLmt;
        private string _slowFlowLmt;
        private string _lowPressureLmt;
        private string _highPressureLmt;
        private string _highTempLmt;
        private string _voltageLmt;
        private string _rptTimeInterval;
        #endregion
    }
}
