/*
 * Holds the ADAS and DSM alarm settings as string properties, fills them from a comma-separated
 * key=value config string, and writes them back as a bracketed block of key = value pairs.
 * LoadParams parses the string once per instance, keeps the raw text in _prevCfgStr, and copies
 * each value onto the public property whose name equals the key. FormatParams groups the
 * properties by their ParamBlock attribute. It takes its list of keys from _prevCfgStr, which only
 * LoadParams sets. Every setter goes through RaisePropertyChanged from ModelBase, whether the
 * value comes from loading or from editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Utilities;

namespace MIVOMEX.ParamSet.Model
{
    public class AdasDsmParaModel : ModelBase, IOperateParams
    {
        #region

        //是否已经加载参数 避免切换页面重复读取
        private bool _hasLoaded;

        #endregion

        #region 属性对应参数配置文件 dsm

        /// <summary>
        /// Raw text of the last non-empty string given to LoadParams. FormatParams passes it to
        /// GetSrcParamDict, so a key missing from this text is never written out, even when its
        /// property has a value.
        /// </summary>
        private string _prevCfgStr;

        /// <summary>
        /// All properties in this file carry the same ParamBlock name, so FormatParams puts every
        /// value under one [ADASDSMPara] header. A property without the attribute would still be
        /// set by LoadParams but never written by FormatParams.
        /// </summary>
        [ParamBlock("ADASDSMPara")]
        public string DsmAlarmEnable
        {
            get { return _DsmAlarmEnable; }
            // LoadParams reaches this setter through reflection, so loaded values raise the same
            // change notification as values edited later.
            set { RaisePropertyChanged(() => DsmAlarmEnable, ref _DsmAlarmEnable, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string SmokingKeepTime
        {
            get { return _SmokingKeepTime; }
            set { RaisePropertyChanged(() => SmokingKeepTime, ref _SmokingKeepTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string FaceLossKeepTime
        {
            get { return _FaceLossKeepTime; }
            set { RaisePropertyChanged(() => FaceLossKeepTime, ref _FaceLossKeepTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string FaceLeftHSTime
        {
            get { return _FaceLeftHSTime; }
            set { RaisePropertyChanged(() => FaceLeftHSTime, ref _FaceLeftHSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string FaceLeftLSTime
        {
            get { return _FaceLeftLSTime; }
            set { RaisePropertyChanged(() => FaceLeftLSTime, ref _FaceLeftLSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string FaceRightHSTime
        {
            get { return _FaceRightHSTime; }
            set { RaisePropertyChanged(() => FaceRightHSTime, ref _FaceRightHSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string FaceRightLSTime
        {
            get { return _FaceRightLSTime; }
            set { RaisePropertyChanged(() => FaceRightLSTime, ref _FaceRightLSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string HeadUpHSTime
        {
            get { return _HeadUpHSTime; }
            set { RaisePropertyChanged(() => HeadUpHSTime, ref _HeadUpHSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string HeadUpLSTime
        {
            get { return _HeadUpLSTime; }
            set { RaisePropertyChanged(() => HeadUpLSTime, ref _HeadUpLSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string HeadDownHSTime
        {
            get { return _HeadDownHSTime; }
            set { RaisePropertyChanged(() => HeadDownHSTime, ref _HeadDownHSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string HeadDownLSTime
        {
            get { return _HeadDownLSTime; }
            set { RaisePropertyChanged(() => HeadDownLSTime, ref _HeadDownLSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string CloseEyeHSTime
        {
            get { return _CloseEyeHSTime; }
            set { RaisePropertyChanged(() => CloseEyeHSTime, ref _CloseEyeHSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string CloseEyeLSTime
        {
            get { return _CloseEyeLSTime; }
            set { RaisePropertyChanged(() => CloseEyeLSTime, ref _CloseEyeLSTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string DistraceDrvInterval
        {
            get { return _DistraceDrvInterval; }
            set { RaisePropertyChanged(() => DistraceDrvInterval, ref _DistraceDrvInterval, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string CloseEyeInterval
        {
            get { return _CloseEyeInterval; }
            set { RaisePropertyChanged(() => CloseEyeInterval, ref _CloseEyeInterval, value); }
        }


        [ParamBlock("ADASDSMPara")]
        public string YawInterval
        {
            get { return _YawInterval; }
            set { RaisePropertyChanged(() => YawInterval, ref _YawInterval, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string TelephoneInterval
        {
            get { return _TelephoneInterval; }
            set { RaisePropertyChanged(() => TelephoneInterval, ref _TelephoneInterval, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string SmokingInterval
        {
            get { return _SmokingInterval; }
            set { RaisePropertyChanged(() => SmokingInterval, ref _SmokingInterval, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string NoDriverInterval
        {
            get { return _NoDriverInterval; }
            set { RaisePropertyChanged(() => NoDriverInterval, ref _NoDriverInterval, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string InfraedBlockInterval
        {
            get { return _InfraedBlockInterval; }
            set { RaisePropertyChanged(() => InfraedBlockInterval, ref _InfraedBlockInterval, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string CameraCoverInterval
        {
            get { return _CameraCoverInterval; }
            set { RaisePropertyChanged(() => CameraCoverInterval, ref _CameraCoverInterval, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string DrinkInterval
        {
            get { return _DrinkInterval; }
            set { RaisePropertyChanged(() => DrinkInterval, ref _DrinkInterval, value); }
        }

        #endregion

        #region 属性对应参数配置文件 adas

        /// <summary>
        /// These properties share the ADASDSMPara block with the ones above, so both groups end up
        /// in a single section of the output.
        /// </summary>
        [ParamBlock("ADASDSMPara")]
        public string AdasAlarmEnable
        {
            get { return _AdasAlarmEnable; }
            set { RaisePropertyChanged(() => AdasAlarmEnable, ref _AdasAlarmEnable, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string FCWWarnTime
        {
            get { return _FCWWarnTime; }
            set { RaisePropertyChanged(() => FCWWarnTime, ref _FCWWarnTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string FCWPreWarnTime
        {
            get { return _FCWPreWarnTime; }
            set { RaisePropertyChanged(() => FCWPreWarnTime, ref _FCWPreWarnTime, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string FCWInterval
        {
            get { return _FCWInterval; }
            set { RaisePropertyChanged(() => FCWInterval, ref _FCWInterval, value); }
        }


        [ParamBlock("ADASDSMPara")]
        public string LDWInterval
        {
            get { return _LDWInterval; }
            set { RaisePropertyChanged(() => LDWInterval, ref _LDWInterval, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string HMWInterval
        {
            get { return _HMWInterval; }
            set { RaisePropertyChanged(() => HMWInterval, ref _HMWInterval, value); }
        }

        [ParamBlock("ADASDSMPara")]
        public string FVSAInterval
        {
            get { return _FVSAInterval; }
            set { RaisePropertyChanged(() => FVSAInterval, ref _FVSAInterval, value); }
        }

        #endregion

        #region 添加字段

        /// <summary>
        /// Backing fields, written only through their property setters; their order here has no
        /// effect, because both LoadParams and FormatParams work on the properties found by
        /// reflection.
        /// </summary>
        private string _AdasAlarmEnable;
        private string _CameraCoverInterval;
        private string _CloseEyeHSTime;
        private string _CloseEyeInterval;
        private string _CloseEyeLSTime;
        private string _DistraceDrvInterval;
        private string _DrinkInterval;
        private string _DsmAlarmEnable;
        private string _FaceLeftHSTime;

        private string _FaceLeftLSTime;

        private string _FaceLossKeepTime;

        private string _FaceRightHSTime;

        private string _FaceRightLSTime;
        private string _FCWInterval;

        private string _FCWPreWarnTime;

        private string _FCWWarnTime;
        private string _FVSAInterval;
        private string _HeadDownHSTime;

        private string _HeadDownLSTime;

        private string _HeadUpHSTime;

        private string _HeadUpLSTime;
        private string _HMWInterval;
        private string _InfraedBlockInterval;
        private string _LDWInterval;
        private string _NoDriverInterval;
        private string _SmokingInterval;
        private string _SmokingKeepTime;
        private string _TelephoneInterval;
        private string _YawInterval;

        #endregion

        #region IOperateParams

        public void LoadParams(XmlNode doc)
        {
        }

        /// <summary>
        /// Parses input like "DsmAlarmEnable = 1, SmokingKeepTime" into the pairs DsmAlarmEnable to
        /// "1" and SmokingKeepTime to "", then assigns them, succeeding at most once per instance.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            try
            {
                // Once a load has finished, later calls are ignored even with different text; a
                // call that threw or got empty text leaves the flag false, so a later call can
                // still load.
                if (_hasLoaded)
                    return;

                // Null or empty input leaves _prevCfgStr and every property untouched.
                if (string.IsNullOrEmpty(cfgStr))
                    return;
                // The text is stored before parsing, so it is kept even when a later step throws.
                _prevCfgStr = cfgStr;
                var arr = cfgStr.Split(',').ToList();
                var dict = new Dictionary<string, string>();
                if (!arr.Any()) return;
                arr.ForEach(s =>
                {
                    // A segment with no '=' becomes a key with an empty value; one with two or
                    // more '=' splits into three or more parts and is dropped without notice.
                    var tmpStr = s.Split('=');
                    if (tmpStr.Length == 1)
                    {
                        // Keys and values are trimmed, so "A = 1" and "A=1" load the same.
                        // Dictionary.Add throws on a repeated key, including two empty segments
                        // from stray commas; the catch below then logs it, and no property is
                        // assigned.
                        dict.Add(tmpStr.First().Trim(), "");
                    }
                    else if (tmpStr.Length == 2)
                    {
                        dict.Add(tmpStr.First().Trim(), tmpStr.Last().Trim());
                    }
                });
                // Each public property whose name matches a key exactly, with letter case
                // counting, gets the string value; keys with no matching property are ignored.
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
                // Errors are only logged: the method returns normally, and _hasLoaded stays false.
                CommonHelper.LogDebug("ADAS_DSM parm Log " + e.Message);
            }
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            // Maps each ParamBlock name to the properties that carry it, in the order
            // GetProperties returns them; properties with no block name are left out.
            var cache = new Dictionary<string, List<PropertyInfo>>();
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
            // Only keys found in srcParams are written, so a property absent from the text given
            // to LoadParams never appears in the output.
            GetSrcParamDict(_prevCfgStr, srcParams);
            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    var k = p.Name;
                    if (srcParams.ContainsKey(k))
                    {
                        var val = GetObjectPropertyValue(this, p.Name);
                        // With saveAllParams, every such key is written. Otherwise only changed
                        // values are written: for example, DsmAlarmEnable loaded as "1" and now
                        // "0" gives "DsmAlarmEnable = 0,".
                        if (saveAllParams)
                        {
                            sb.Append(k + " = " + val + ",");
                        }
                        else
                        {
                            // Equals is an exact, case-sensitive comparison against the stored
                            // value.
                            if (!srcParams[k].Equals(val))
                                sb.Append(k + " = " + val + ",");
                        }
                    }
                });
                // Drops the last character, normally the comma after the final pair; when no pair
                // was written, it removes the end of the header's line break instead.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            var ret = sb.ToString();
            // RemoveEmptyTags gets both the grouping and the text; the Replace that follows strips
            // any comma still left before a line break.
            ret = RemoveEmptyTags(cache, ret);
            ret = ret.Replace(",\r\n", "\r\n");
            return ret;
        }

        #endregion
    }
}
