/*
 * Holds the dial-up settings and reads and writes them in one of two formats. Whichever LoadParams
 * overload runs first wins, since both set the shared _hasLoaded flag. The XML overload also sets
 * _isXmlParams, which makes FormatParams return a NET_3G_DEV element instead of an INI-style
 * [DialUpSet] section. The INI path compares current values with the string kept from loading and
 * writes only keys that were in it, while the XML path writes every tagged attribute.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Modules.Device.Interface;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    public class WirelessSetModel : ModelBase, IOperateParams
    {
        #region private fields
        /// <summary>
        /// True only when the XML load ran to its end without an exception, and it selects
        /// SaveXmlParams over SaveIniParams.
        /// </summary>
        private bool _isXmlParams;
        private string _aPN;
        private string _authType;
        private string _centerNum;
        private string _dialType;
        private bool _hasLoaded;
        private string _isOpen;
        private string _netMode;
        private string _prevCfgStr;
        private string _userName;
        private string _userPwd;
        #endregion private fields

        #region public properties

        [ParamBlock("DialUpSet")]
        [XmlParam("NET_3G_DEV", "isOpen")]
        public string isOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                RaisePropertyChanged(() => isOpen, ref _isOpen, value);
            }
        }

        [ParamBlock("DialUpSet")]
        [XmlParam("NET_3G_DEV", "DialType")]
        public string DialType
        {
            get
            {
                return _dialType;
            }
            set
            {
                RaisePropertyChanged(() => DialType, ref _dialType, value);
            }
        }
        [ParamBlock("DialUpSet")]
        [XmlParam("NET_3G_DEV", "APN")]
        public string APN
        {
            get
            {
                return _aPN;
            }
            set
            {
                RaisePropertyChanged(() => APN, ref _aPN, value);
            }
        }
        [ParamBlock("DialUpSet")]
        [XmlParam("NET_3G_DEV", "CenterNum")]
        public string CenterNum
        {
            get
            {
                return _centerNum;
            }
            set
            {
                RaisePropertyChanged(() => CenterNum, ref _centerNum, value);
            }
        }
        [ParamBlock("DialUpSet")]
        [XmlParam("NET_3G_DEV", "UserName")]
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                RaisePropertyChanged(() => UserName, ref _userName, value);
            }
        }
        [ParamBlock("DialUpSet")]
        [XmlParam("NET_3G_DEV", "UserPwd")]
        public string UserPwd
        {
            get
            {
                return _userPwd;
            }
            set
            {
                RaisePropertyChanged(() => UserPwd, ref _userPwd, value);
            }
        }
        /// <summary>
        /// The XML attribute is named m_NetModeSel, while the string format matches the property
        /// name NetMode.
        /// </summary>
        [ParamBlock("DialUpSet")]
        [XmlParam("NET_3G_DEV", "m_NetModeSel")]
        public string NetMode
        {
            get
            {
                return _netMode;
            }
            set
            {
                RaisePropertyChanged(() => NetMode, ref _netMode, value);
            }
        }
        [ParamBlock("DialUpSet")]
        [XmlParam("NET_3G_DEV", "AuthType")]
        public string AuthType
        {
            get
            {
                return _authType;
            }
            set
            {
                RaisePropertyChanged(() => AuthType, ref _authType, value);
            }
        }
        #endregion public properties

        #region IOperateParams member

        public void LoadParams(XmlNode doc)
        {
            if (_hasLoaded) return;
            try
            {
                // If doc has no NET_3G_DEV child, the null-conditional reads leave every property
                // null. The load still counts as XML and as done.
                var dialUpSetNode = doc.SelectSingleNode("NET_3G_DEV");
                isOpen = dialUpSetNode?.ReadAttribute("isOpen");
                DialType = dialUpSetNode?.ReadAttribute("DialType");
                NetMode = dialUpSetNode?.ReadAttribute("m_NetModeSel");
                AuthType = dialUpSetNode?.ReadAttribute("AuthType");
                APN = dialUpSetNode?.ReadAttribute("APN");
                CenterNum = dialUpSetNode?.ReadAttribute("CenterNum");
                UserName = dialUpSetNode?.ReadAttribute("UserName");
                UserPwd = dialUpSetNode?.ReadAttribute("UserPwd");
                _isXmlParams = true;
            }
            catch (Exception e)
            {
                // Any exception, including one from a null doc, is logged and swallowed.
                // _isXmlParams then stays false, so saving falls back to the INI path with a null
                // baseline string.
                CommonHelper.LogDebug(e.Message);
            }
            // Set even after a failure, so no later call to either overload can reload this
            // instance.
            _hasLoaded = true;
        }

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded) return;
            // An empty string returns without marking the model loaded, so a later non-empty call
            // can still load.
            if (string.IsNullOrEmpty(cfgStr)) return;
            _prevCfgStr = cfgStr;
            var paramList = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();
            if (!paramList.Any()) return;
            paramList.ForEach(s =>
            {
                // Splits on every '=', so an entry holding more than one '=' yields three or more
                // parts and is skipped entirely.
                var item = s.Split('=');
                var key = item.First().Trim();
                if (item.Length == 1)
                {
                    // Add throws if this key was already seen. A repeated key with a value
                    // overwrites the earlier one instead, so for A=1,A=2 the value 2 wins.
                    keyValues.Add(key, ""); ;
                }
                else if (item.Length == 2)
                {
                    if (keyValues.ContainsKey(key))
                    {
                        keyValues[key] = item.Last().Trim();
                    }
                    else
                    {
                        keyValues.Add(key, item.Last().Trim());
                    }
                }
            });
            // Keys must match property names exactly, such as isOpen and NetMode, because each
            // matching public property is set to the key's string.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (keyValues.ContainsKey(p.Name))
                {
                    p.SetValue(this, keyValues[p.Name]);
                }
            });
            _hasLoaded = true;
        }

        public string FormatParams(bool saveAllParams = false)
        {
            if (!_isXmlParams)
            {
                return SaveIniParams(saveAllParams);
            }
            // The XML path ignores saveAllParams and always writes every attribute.
            return SaveXmlParams();

        }

        private string SaveIniParams(bool saveAllParams)
        {
            var sb = new StringBuilder();
            // Groups tagged properties by ParamBlock name so each block gets one section header.
            // Here every property is tagged DialUpSet, which gives a single section.
            var cache = new Dictionary<string, List<PropertyInfo>>();
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var attr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (attr == null || string.IsNullOrEmpty(attr.ParamBlock)) return;
                if (cache.ContainsKey(attr.ParamBlock))
                {
                    cache[attr.ParamBlock].Add(p);
                }
                else
                {
                    var list = new List<PropertyInfo> { p };
                    cache.Add(attr.ParamBlock, list);
                }
            });
            var srcParams = new Dictionary<string, string>();
            GetSrcParamDict(_prevCfgStr, srcParams);
            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine($"[{kv.Key}]");
                kv.Value.ForEach(p =>
                {
                    var pName = p.Name;
                    // Properties absent from the loaded string are never written, even with
                    // saveAllParams.
                    if (srcParams.ContainsKey(pName))
                    {
                        var pValue = GetObjectPropertyValue<WirelessSetModel>(this, p.Name);
                        if (saveAllParams)
                        {
                            sb.Append($"{pName} = {pValue},");
                            return;
                        }
                        if (!srcParams[pName].Equals(pValue))
                        {
                            sb.Append($"{pName} = {pValue},");
                        }
                    }
                });
                // Removes the last entry's trailing comma. If the section wrote no entries, this
                // removes the header's final newline character instead, before \r\n is appended.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            // Suppose the baseline parses APN as abc and APN is now xyz, with nothing else
            // changed. sb then holds [DialUpSet] on one line and APN = xyz on the next before
            // RemoveEmptyTags runs.
            var paramStr = sb.ToString();
            paramStr = RemoveEmptyTags(cache, paramStr);
            paramStr = paramStr.Replace(",\r\n", "\r\n");
            return paramStr;
        }

        private string SaveXmlParams()
        {
            var wirelessSetAttributes = new List<XAttribute>();
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var attr = p.GetCustomAttributes(typeof(XmlParamAttribute), false).FirstOrDefault() as XmlParamAttribute;
                if (attr == null || string.IsNullOrEmpty(attr.XmlTagName) || string.IsNullOrEmpty(attr.XmlAttrName)) return;
                // A null property becomes an empty attribute value, so every tagged attribute is
                // present in the output.
                var pValue = p.GetValue(this) ?? string.Empty;
                if (attr.XmlTagName.Equals("NET_3G_DEV"))
                {
                    wirelessSetAttributes.Add(new XAttribute(attr.XmlAttrName, pValue));
                }
            });

            var xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", ""));
            var paramConfigGroupNode = xmlDoc.CreateElement("SystemParamConfig");
            var wirelessSet = xmlDoc.CreateElement("NET_3G_DEV");
            wirelessSetAttributes.ForEach(a =>
            {
                // Attributes are copied onto a plain XmlElement, with XAttribute serving only as a
                // name/value pair.
                wirelessSet.SetAttribute(a.Name.LocalName, a.Value);
            });
            paramConfigGroupNode.AppendChild(wirelessSet);
            // The InnerXml of SystemParamConfig is just the NET_3G_DEV element markup, such as
            // <NET_3G_DEV isOpen="1" ... />. The declaration and the wrapper element are not part
            // of the returned string.
            return paramConfigGroupNode.InnerXml;
        }
        #endregion IOperateParams member
    }
}
