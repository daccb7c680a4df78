/*
 * Holds the level-one alarm switches of one configuration section as strings, fills them from a
 * comma-separated key=value text and writes a section text back. LoadParams runs once per
 * instance: it marks which switches the text mentions as visible, keeps the raw text in
 * _prevCfgStr and copies matching values onto properties by reflection. FormatParams later reads
 * _prevCfgStr again. Unless all parameters are requested, it emits only the values that changed
 * since loading, under a bracketed block header.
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
    /// <summary>
    /// 子标提醒干预项
    /// </summary>
    public class SubiaoUploadSetModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// The bit fields stay as the raw strings taken from the text, and this class never parses
        /// them as numbers.
        /// </summary>
        private string _levelOneAlmUpload;
        /// <summary>
        /// 一级报警联动抓拍录像开关说明
        /// <para>b0:一级报警抓拍使能（不保存）</para>
        /// <para>b1:一级报警视频使能（保存）</para>
        /// </summary>
        [ParamBlock("SubiaoUploadSet")]
        public string LevelOneAlmUpload
        {
            get { return _levelOneAlmUpload; }
            set { RaisePropertyChanged(() => LevelOneAlmUpload, ref _levelOneAlmUpload, value); }
        }

        private string _AdasOneLevelEnable;
        /// <summary>
        /// Adas1级报警开关
        /// <para>b0:FCW</para>
        /// <para>b1:LDWS</para>
        /// <para>b2:UFCW</para>
        /// <para>b3:HW</para>
        /// <para>b4:PCW</para>
        /// <para>b5:TSR</para>
        /// </summary>
        [ParamBlock("SubiaoUploadSet")]
        public string AdasOneLevelEnable
        {
            get { return _AdasOneLevelEnable; }
            set { RaisePropertyChanged(() => AdasOneLevelEnable, ref _AdasOneLevelEnable, value); }
        }

        private string _DsmOneLevelEnable;
        /// <summary>
        /// DSM1级报警开关
        /// <para>b0:驾驶员异常</para>
        /// <para>b1:分心驾驶</para>
        /// <para>b2:疲劳驾驶</para>
        /// </summary>
        [ParamBlock("SubiaoUploadSet")]
        public string DsmOneLevelEnable
        {
            get { return _DsmOneLevelEnable; }
            set { RaisePropertyChanged(() => DsmOneLevelEnable, ref _DsmOneLevelEnable, value); }
        }

        /// <summary>
        /// Unlike the three switches above, this parameter has no Visual flag of its own.
        /// </summary>
        private string _AdasOneLevelMask;
        [ParamBlock("SubiaoUploadSet")]
        public string AdasOneLevelMask
        {
            get { return _AdasOneLevelMask; }
            set { RaisePropertyChanged(() => AdasOneLevelMask, ref _AdasOneLevelMask, value); }
        }

        #region Visual
        /// <summary>
        /// The Visual flags start false and only LoadParams sets them, always to true, when the
        /// loaded text contains the matching name; nothing here clears them.
        /// </summary>
        private bool _LevelOneAlmUploadVisual;
        public bool LevelOneAlmUploadVisual
        {
            get { return _LevelOneAlmUploadVisual; }
            set { RaisePropertyChanged(() => LevelOneAlmUploadVisual, ref _LevelOneAlmUploadVisual, value); }
        }

        private bool _AdasOneLevelEnableVisual;
        public bool AdasOneLevelEnableVisual
        {
            get { return _AdasOneLevelEnableVisual; }
            set { RaisePropertyChanged(() => AdasOneLevelEnableVisual, ref _AdasOneLevelEnableVisual, value); }
        }

        private bool _DsmOneLevelEnableVisual;
        public bool DsmOneLevelEnableVisual
        {
            get { return _DsmOneLevelEnableVisual; }
            set { RaisePropertyChanged(() => DsmOneLevelEnableVisual, ref _DsmOneLevelEnableVisual, value); }
        }
        #endregion

        /// <summary>
        /// _hasLoaded makes LoadParams a one-shot call. It is set only after parsing finishes, so
        /// an empty input or an exception leaves the instance loadable again. _prevCfgStr is the
        /// raw text that FormatParams compares against.
        /// </summary>
        private bool _hasLoaded;
        private string _prevCfgStr;
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
                return;
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            // Contains is a plain substring test, so the name appearing anywhere in the text, even
            // without a value, shows the control.
            if (cfgStr.Contains("AdasOneLevelEnable"))
            {
                AdasOneLevelEnableVisual = true;
            }
            if (cfgStr.Contains("DsmOneLevelEnable"))
            {
                DsmOneLevelEnableVisual = true;
            }
            if (cfgStr.Contains("LevelOneAlmUpload"))
            {
                LevelOneAlmUploadVisual = true;
            }

            //加载到界面时备份参数值，用于计算哪些是修改过的
            _prevCfgStr = cfgStr;

            // Example: "AdasOneLevelEnable=3, DsmOneLevelEnable" yields AdasOneLevelEnable→"3" and
            // DsmOneLevelEnable→"" after trimming. A segment with two or more '=' is skipped. A
            // repeated key, including two blank segments, makes Dictionary.Add throw.
            var items = cfgStr.Split(new char[] { ',' }).ToList();
            var dict = new Dictionary<string, string>();
            if (!items.Any())
                return;

            items.ForEach(s => {
                var splInternal = s.Split(new char[] { '=' });
                if (splInternal.Length == 1)
                {
                    dict.Add(splInternal.First().Trim(), "");
                }
                else if (splInternal.Length == 2)
                {
                    dict.Add(splInternal.First().Trim(), splInternal.Last().Trim());
                }
            });

            // Every public property is checked, so a key must equal a property name exactly, case
            // included; SetValue passes a string, which fits the four string parameters.
            var properties = this.GetType().GetProperties().ToList();
            properties.ForEach(p =>
            {
                if (dict.ContainsKey(p.Name))
                {
                    p.SetValue(this, dict[p.Name]);
                }
            });

            _hasLoaded = true;
            // The default is applied after _hasLoaded and _prevCfgStr are set, so the text
            // recorded for later comparison never contains it.
            if (!cfgStr.Contains("AdasOneLevelMask"))
                AdasOneLevelMask = "63"; //缺省值（0b00111111）
        }

        /// <summary>
        /// Needs LoadParams to have stored _prevCfgStr first. A property is written only when its
        /// name is a key in the dictionary that GetSrcParamDict builds from that text.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            var cache = new Dictionary<string, List<PropertyInfo>>();
            // Groups the properties tagged with a non-empty ParamBlock by block name; all four
            // tagged properties here share "SubiaoUploadSet", so a single header is produced.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var paramBlock = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (paramBlock == null || string.IsNullOrEmpty(paramBlock.ParamBlock))
                    return;
                if (cache.ContainsKey(paramBlock.ParamBlock))
                {
                    cache[paramBlock.ParamBlock].Add(p);
                }
                else
                {
                    var pis = new List<PropertyInfo>() { p };
                    cache.Add(paramBlock.ParamBlock, pis);
                }
            });

            //加载的参数值
            Dictionary<string, string> srcParams = new Dictionary<string, string>();
            this.GetSrcParamDict(_prevCfgStr, srcParams);
            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine($"[{kv.Key}]");
                // With saveAllParams every property found in the loaded dictionary is written.
                // Otherwise only changed ones are written: if the recorded DsmOneLevelEnable was
                // "1" and it is now "5", this adds "DsmOneLevelEnable = 5," and unchanged
                // properties are left out.
                kv.Value.ForEach(p =>
                {
                    var propName = p.Name;
                    if (srcParams.ContainsKey(propName))
                    {
                        var curVal = this.GetObjectPropertyValue(this, p.Name);
                        if (saveAllParams)
                        {
                            sb.Append($"{propName} = {curVal},");
                            return;
                        }
                        if (!srcParams[propName].Equals(curVal))
                        {
                            sb.Append($"{propName} = {curVal},");
                        }
                    }
                });
                sb.Remove(sb.Length - 1, 1); //删除上一补充的逗号
                sb.Append("\r\n");
            });
            var result = sb.ToString();
            // RemoveEmptyTags receives the block groups along with the text; the following Replace
            // strips any comma still left before a line end.
            result = RemoveEmptyTags(cache, result);
            result = result.Replace(",\r\n", "\r\n");
            return result;
        }
    }
}
