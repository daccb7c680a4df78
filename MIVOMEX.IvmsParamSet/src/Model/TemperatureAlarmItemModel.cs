/*
 * Models one temperature alarm entry whose keys in a comma-separated configuration text carry
 * ParamName as a prefix, so several instances can read the same text. LoadParams copies the
 * prefixed values onto the three tagged string properties, once per instance. FormatParams writes
 * those three back as prefixed name = value pairs. ParamName must be set before either call, since
 * both build their keys from it.
 */
using MIVOMEX.Framework.CommonStructs;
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
    /// <summary>
    /// 温度报警设置页面模型组
    /// </summary>
    public class TemperatureAlarmItemModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Prefix for every key: with ParamName "Temp1", the alarm value is read and written as
        /// "Temp1AlarmValue".
        /// </summary>
        private string _paramName;
        /// <summary>
        /// 配置黑匣子使用的参数名称
        /// </summary>
        public string ParamName
        {
            get { return _paramName; }
            set { Set(() => ParamName, ref _paramName, value); }
        }

        private string _alias;
        /// <summary>
        /// 别名
        /// </summary>
        public string Alias
        {
            get { return _alias; }
            set { Set(() => Alias, ref _alias, value); }
        }


        private string _alarm;
        /// <summary>
        /// 温度报警使能
        /// <para>0不使能</para>
        /// <para>1使能</para>
        /// </summary>
        [ParamBlock("TemperatureSet")]
        public string Alarm
        {
            get { return _alarm; }
            set { RaisePropertyChanged(() => Alarm, ref _alarm, value); }
        }

        private string _alarmType;
        /// <summary>
        /// 温度报警类型
        /// <para>0保温模式</para>
        /// <para>1高温模式</para>
        /// </summary>
        [ParamBlock("TemperatureSet")]
        public string AlarmType
        {
            get { return _alarmType; }
            set { RaisePropertyChanged(() => AlarmType, ref _alarmType, value); }
        }
        /// <summary>
        /// 温度报警类型数据源
        /// </summary>
        public List<KeyValueModel> AlarmTypeDataSource
        {
            get;
            set;
        }

        private string _alarmValue;
        /// <summary>
        /// 温度报警设置
        /// </summary>
        [ParamBlock("TemperatureSet")]
        public string AlarmValue
        {
            get { return _alarmValue; }
            set { RaisePropertyChanged(() => AlarmValue, ref _alarmValue, value); }
        }

        /// <summary>
        /// Set only after values are copied, so an empty text leaves the instance loadable again.
        /// </summary>
        private bool _hasLoaded;
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
                return;
            if (string.IsNullOrEmpty(cfgStr))
                return;
            // Each segment splits on '='. A bare key maps to "", and segments with more than one
            // '=' are skipped. A repeated key makes Dictionary.Add throw.
            var items = cfgStr.Split(new char[] { ',' }).ToList();
            var dict = new Dictionary<string, string>();
            if (!items.Any())
                return;

            items.ForEach(s => {
                var splInternal = s.Split(new char[] { '=' });
                if (splInternal.Length == 1)
                    dict.Add(splInternal.First().Trim(), "");
                else if (splInternal.Length == 2)
                    dict.Add(splInternal.First().Trim(), splInternal.Last().Trim());
            });

            var properties = this.GetType().GetProperties().ToList();
            properties.ForEach(p =>
            {
                // Only exact prefixed keys match, so an unprefixed "Alarm=1" is ignored whenever
                // ParamName is non-empty.
                var key = this.ParamName + p.Name;
                if (dict.ContainsKey(key))
                    p.SetValue(this, dict[key]);
            });

            _hasLoaded = true;
        }
        /// <summary>
        /// No loaded text is kept, so every tagged property is always written, with no block header
        /// and with the last pair keeping its comma. Example: "Temp1Alarm = 1,Temp1AlarmType =
        /// 0,Temp1AlarmValue = 30,", in the order reflection returns the properties.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            var cache = new Dictionary<string, List<PropertyInfo>>();
            // All three tagged properties share "TemperatureSet", but the block name only groups
            // them and is never written out.
            GetType().GetProperties().ToList().ForEach(p => {
                var paramBlock = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (paramBlock == null || string.IsNullOrEmpty(paramBlock.ParamBlock))
                    return;
                if (cache.ContainsKey(paramBlock.ParamBlock))
                    cache[paramBlock.ParamBlock].Add(p);
                else
                {
                    var pis = new List<PropertyInfo>() { p };
                    cache.Add(paramBlock.ParamBlock, pis);
                }
            });

            cache.ToList().ForEach(kv =>
            {
                kv.Value.ForEach(p =>
                {
                    sb.Append($"{ ParamName}{p.Name} = {GetObjectPropertyValue(this, p.Name)},");
                });
            });
            return sb.ToString();
        }
    }
}
