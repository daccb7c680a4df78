/*
 * Reads a comma-separated "key = value" config string into the SIP server and connection
 * properties by matching keys to property names through reflection, and keeps the cleaned string.
 * FormatParams later groups the properties by their ParamBlock attribute into "[block]" sections.
 * It writes only keys that were in the stored string and, unless saveAllParams is set, only values
 * that now differ from it. LoadParams must therefore run first, because FormatParams compares
 * against the string LoadParams saved.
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
    /// <summary>
    /// GB28181 设备管理参数模型
    /// </summary>
    public class GB28181SetModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Set only after a non-empty string has been parsed; later LoadParams calls return at
        /// once, so edits made in between are not overwritten.
        /// </summary>
        private bool _hasLoaded;

        /// <summary>
        /// Holds the cleaned string from LoadParams; FormatParams rebuilds the source dictionary
        /// from it to pick which keys to write and to detect changes.
        /// </summary>
        private string _prevCfgStr;

        #region SIP服务端参数

        private string _sipServerId;
        /// <summary>
        /// SIP服务端ID
        /// </summary>
        [ParamBlock("GB28181_DeviceInfoSet")]
        public string SipServerId
        {
            get { return _sipServerId; }
            set { RaisePropertyChanged(() => SipServerId, ref _sipServerId, value); }
        }

        private string _sipServerDomain;
        /// <summary>
        /// SIP服务域
        /// </summary>
        [ParamBlock("GB28181_DeviceInfoSet")]
        public string SipServerDomain
        {
            get { return _sipServerDomain; }
            set { RaisePropertyChanged(() => SipServerDomain, ref _sipServerDomain, value); }
        }

        private string _sipDeviceId;
        /// <summary>
        /// Sip设备ID
        /// </summary>
        [ParamBlock("GB28181_DeviceInfoSet")]
        public string SipDeviceId
        {
            get { return _sipDeviceId; }
            set { RaisePropertyChanged(() => SipDeviceId, ref _sipDeviceId, value); }
        }

        private string _sipUserName;
        /// <summary>
        /// SIP用户名
        /// </summary>
        [ParamBlock("GB28181_DeviceInfoSet")]
        public string SipUserName
        {
            get { return _sipUserName; }
            set { RaisePropertyChanged(() => SipUserName, ref _sipUserName, value); }
        }

        private string _sipPwd;
        /// <summary>
        /// SIP密码
        /// </summary>
        [ParamBlock("GB28181_DeviceInfoSet")]
        public string SipPwd
        {
            get { return _sipPwd; }
            set { RaisePropertyChanged(() => SipPwd, ref _sipPwd, value); }
        }

        #endregion

        #region SIP连接参数

        private string _sipServerIp;
        /// <summary>
        /// SIP服务端IP
        /// </summary>
        [ParamBlock("GB28181_DeviceInfoSet")]
        public string SipServerIp
        {
            get { return _sipServerIp; }
            set { RaisePropertyChanged(() => SipServerIp, ref _sipServerIp, value); }
        }

        private string _serverSipPort;
        /// <summary>
        /// 服务端Sip端口
        /// </summary>
        [ParamBlock("GB28181_DeviceInfoSet")]
        public string ServerSipPort
        {
            get { return _serverSipPort; }
            set { RaisePropertyChanged(() => ServerSipPort, ref _serverSipPort, value); }
        }

        private string _localSipPort;
        /// <summary>
        /// 本地Sip端口
        /// </summary>
        [ParamBlock("GB28181_DeviceInfoSet")]
        public string LocalSipPort
        {
            get { return _localSipPort; }
            set { RaisePropertyChanged(() => LocalSipPort, ref _localSipPort, value); }
        }

        #endregion

        #region IOperateParams 接口Part

        /// <summary>
        ///  载入模型参数
        /// </summary>
        /// <param name="cfgStr"></param>
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded) { return; }
            if (string.IsNullOrEmpty(cfgStr)) { return; }

            // 删除配置字符串前端可能存在的无效字符
            cfgStr = DeleteControlChar(cfgStr);
            // Stored after cleaning, so later comparisons run against the same text that was
            // parsed.
            _prevCfgStr = cfgStr;
            // Entries are split on commas first, so a value cannot itself contain a comma.
            var strAry = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();
            if (!strAry.Any()) { return; }
            strAry.ForEach(s =>
            {
                // An entry with more than one '=', such as "A=b=c", gives three parts and is
                // dropped.
                var keyValue = s.Split('=');
                if (keyValue.Length == 1)
                {
                    // A bare key such as "SipPwd" maps to an empty string; Dictionary.Add throws
                    // on a repeated key, so "A=1,A=2" raises ArgumentException.
                    keyValues.Add(keyValue.First().Trim(), "");
                }
                else if (keyValue.Length == 2)
                {
                    keyValues.Add(keyValue.First().Trim(), keyValue.Last().Trim());
                }
            });

            // Keys must match property names exactly and case-sensitively; keys with no matching
            // property are ignored, and properties with no key keep their old value.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (!keyValues.ContainsKey(p.Name)) { return; }
                p.SetValue(this, keyValues[p.Name]);
            });

            _hasLoaded = true;
        }

        /// <summary>
        /// 格式化参数
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            // Maps each block name to its properties in reflection order; every attributed
            // property here names "GB28181_DeviceInfoSet", so one section results.
            var cache = new Dictionary<string, List<PropertyInfo>>();

            // 获取类型中所有带BlockAttribute属性的属性,并分类缓存
            GetType().GetProperties().ToList().ForEach(p =>
            {
                // Properties without the attribute, or with an empty block name, are left out of
                // the output.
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
                // AppendLine ends the header with Environment.NewLine, which is "\r\n" on Windows.
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    var propName = p.Name;
                    // A property whose key was not in the loaded string is never written, even
                    // with saveAllParams.
                    if (!srcParams.ContainsKey(propName)) { return; }
                    var propValue = GetObjectPropertyValue(this, p.Name);

                    if (saveAllParams)
                    {
                        sb.Append(propName + " = " + propValue + ",");
                        return;
                    }
                    // Example: loaded "LocalSipPort = 5060" and edited to "5061", the entry
                    // becomes "LocalSipPort = 5061,"; an unchanged value writes nothing.
                    if (!srcParams[propName].Equals(propValue))
                    {
                        sb.Append(propName + " = " + propValue + ",");
                    }
                });
                // Drops the trailing comma of the last entry; if no entry was appended, it drops
                // the last character of the header's line break instead.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });

            var finalStr = sb.ToString();
            finalStr = RemoveEmptyTags(cache, finalStr);
            // Strips any comma left directly before a line break.
            finalStr = finalStr.Replace(",\r\n", "\r\n");
            return finalStr;
        }
        #endregion

        #region 辅助函数
        /// <summary>
        /// Keeps CR (13), LF (10) and every character above 31 except DEL (127); for example
        /// "\0\tA=1\r\n" becomes "A=1\r\n", since tab (9) is removed too.
        /// </summary>
        private string DeleteControlChar(string sourceString)
        {
            var newStr = new StringBuilder();
            for (int i = 0; i < sourceString.Length; i++)
            {
                var ascIiCode = sourceString[i];
                if (SpecialControlChar(ascIiCode) || ascIiCode > 31 && ascIiCode != 127)
                {
                    //目标字符串验证通过 追加字符到结果字符串  
                    newStr.Append(sourceString[i].ToString());
                }
            }
            return newStr.ToString();
        }

        private static bool SpecialControlChar(int charCode)
        {
            return charCode == 13 || charCode == 10;
        }
        #endregion
    }
}
