/*
 * Holds the SD card backup enable flag and reads and writes it in whichever form it came from: an
 * XML REC_SD_BACKUP element or comma-separated key=value text. Whichever LoadParams completes
 * first sets _hasLoaded and blocks later loads. FormatParams writes XML only when the XML load
 * succeeded; otherwise it builds INI-style sections by reflection over ParamBlock-tagged
 * properties and, unless saveAllParams is set, strips pairs unchanged since the text given to
 * LoadParams(string).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Modules.Device.Interface;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    public class SdCardBackupModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Becomes true only when the XML read finishes without an exception, and picks the output
        /// form in FormatParams.
        /// </summary>
        private bool _isXmlParams = false;
        /// <summary>
        /// <REC_SD_BACKUP enable="false" />
        /// </summary>
        private string _enable;
        private bool _hasLoaded;
        /// <summary>
        /// Raw text from the string load, which SaveIniParams compares its new output against.
        /// </summary>
        private string _prevCfgStr;
        /// <summary>
        /// 启用
        /// </summary>
        [ParamBlock("BackUpSet")]
        public string Enable
        {
            get { return _enable; }
            set
            {
                RaisePropertyChanged(() => Enable, ref _enable, value);
            }
        }

        public void LoadParams(XmlNode doc)
        {
            if (_hasLoaded)
            {
                return;
            }

            // An exception is logged and leaves _isXmlParams false, yet _hasLoaded is still set
            // below, so the string load can no longer run either.
            try
            {
                var node = doc.SelectSingleNode("REC_SD_BACKUP");
                Enable = node.ReadAttribute("enable");
                _isXmlParams = true;
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug(e.Message);
            }

            _hasLoaded = true;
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
            var arry = cfgStr.Split(',').ToList();
            Dictionary<string, string> keyValues = new Dictionary<string, string>();
            if (!arry.Any())
            {
                return;
            }

            // A piece with no '=' becomes a key with an empty value, one '=' gives a trimmed key
            // and value, and more than one '=' is skipped; "Enable = true, X" gives Enable as
            // "true" and X as "". A key seen twice makes Dictionary.Add throw before _hasLoaded is
            // set.
            arry.ForEach(s =>
            {
                var item = s.Split('=');
                if (item.Length == 1)
                {
                    keyValues.Add(item.First().Trim(), "");
                    return;
                }

                if (item.Length == 2)
                {
                    keyValues.Add(item.First().Trim(), item.Last().Trim());
                    return;
                }
            });

            // Each public property whose name equals a key receives that string; keys matching no
            // property are ignored.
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

            return SaveXmlParams();
        }

        private string SaveIniParams(bool saveAllParams)
        {
            StringBuilder sb = new StringBuilder();
            // Maps each ParamBlock name to its tagged properties; properties without the attribute
            // or with an empty block name are not written.
            Dictionary<string, List<PropertyInfo>> cache = new Dictionary<string, List<PropertyInfo>>();
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var att = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (att == null || string.IsNullOrEmpty(att.ParamBlock))
                {
                    return;
                }

                if (cache.ContainsKey(att.ParamBlock))
                {
                    cache[att.ParamBlock].Add(p);
                }
                else
                {
                    var pList = new List<PropertyInfo>() { p };
                    cache.Add(att.ParamBlock, pList);
                }
            });

            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    sb.Append(p.Name + " = " + this.GetObjectPropertyValue(this, p.Name) + ",");
                });

                // Removes the comma after the block's last pair.
                sb.Remove(sb.Length - 1, 1);
            });
            sb.Append("\r\n");

            var currentCfgStr = sb.ToString();
            if (!saveAllParams && _prevCfgStr != null)
            {
                // Each original piece is removed wherever the same text occurs in the new output.
                // A pair that kept its exact spelling, spacing included, drops out and only
                // changed pairs remain. Without text stored by LoadParams(string), every pair is
                // written.
                var arry = _prevCfgStr.Split(',').ToList();
                if (arry.Any())
                {
                    arry.ForEach(s =>
                    {
                        var i = currentCfgStr.IndexOf(s, StringComparison.Ordinal);
                        if (i < 0)
                        {
                            return;
                        }
                        // The match must end at a separator, so "X = 1" does not cut the front of
                        // "X = 10".
                        if (i + s.Length < currentCfgStr.Length && currentCfgStr[i + s.Length] != ',' && currentCfgStr[i + s.Length] != '\r') return;

                        currentCfgStr = currentCfgStr.Remove(i, s.Length);
                        if (i < currentCfgStr.Length && currentCfgStr[i] == ',')
                        {
                            currentCfgStr = currentCfgStr.Remove(i, 1);
                        }
                    });
                }

                // A block whose pairs all dropped out has no '=' between its header and the next
                // '[' or the end, so its header goes too. If Enable reads back as true after
                // loading "Enable = true", the output "[BackUpSet]\r\nEnable = true\r\n" loses the
                // pair, leaving "[BackUpSet]\r\n\r\n", then the header, giving an empty string.
                cache.ToList().ForEach(kv =>
                {
                    var ss = $"[{kv.Key}]";
                    var start = currentCfgStr.IndexOf(ss, StringComparison.Ordinal);
                    var end = currentCfgStr.IndexOf("[", start + 1, StringComparison.Ordinal);
                    if (end == -1)
                    {
                        if (!currentCfgStr.Substring(start).Contains("="))
                        {
                            currentCfgStr = currentCfgStr.Remove(start);
                        }

                        return;
                    }

                    if (!currentCfgStr.Substring(start, end - start).Contains("="))
                    {
                        currentCfgStr = currentCfgStr.Remove(start, end - start);
                    }
                });
            }

            // Clears a comma left at a line end when a later pair on it was removed, turning "A =
            // 1,\r\n" into "A = 1\r\n".
            currentCfgStr = currentCfgStr.Replace(",\r\n", "\r\n");
            return currentCfgStr;
        }

        private string SaveXmlParams()
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", ""));
            var root = doc.CreateElement("SystemParamConfig");
            var e = doc.CreateElement("REC_SD_BACKUP");
            e.SetAttribute("enable", Enable);
            root.AppendChild(e);
            // InnerXml of root holds only its child, so the result is the element markup alone,
            // such as <REC_SD_BACKUP enable="false" />, without the declaration or a
            // SystemParamConfig wrapper.
            return root.InnerXml;
        }
    }
}
