/*
 * Reads a comma-separated key=value text into string properties and writes them back as a
 * "[block]" section of "key = value" pairs. All but two of the properties carry the "AdasPara"
 * ParamBlock tag. LoadParams runs once: it keeps the incoming text as the baseline in _prevCfgStr,
 * splits it into pairs and assigns each value by reflection to the public property with the same
 * name, through its setter. FormatParams groups the tagged properties by block name and checks
 * each one against the baseline parsed from _prevCfgStr. By default it writes only values that
 * differ, so it depends on LoadParams having stored that baseline first.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// ADAS参数模型
    /// </summary>
    public class AdasParamModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Set only after a load that parsed and applied every value without throwing; once true,
        /// each later LoadParams call returns at once, so the first successful text stays the
        /// baseline for good.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// Raw text given to LoadParams, which FormatParams compares current values against; it is
        /// stored before parsing, so it holds the text even when the parse then throws.
        /// </summary>
        private string _prevCfgStr;

        /// <summary>
        /// Every property with this tag lands in the same "[AdasPara]" section in FormatParams, and
        /// the property name itself is the key in both the read and the written text, so renaming a
        /// property changes its key.
        /// </summary>
        [ParamBlock("AdasPara")]
        public string SpeedAlarmLmt
        {
            get { return _speedAlarmLmt; }
            set
            {
                // The backing field is passed by ref to ModelBase's RaisePropertyChanged;
                // LoadParams assigns through this setter as well, so loaded values take the same
                // path as edits.
                this.RaisePropertyChanged(() => SpeedAlarmLmt, ref _speedAlarmLmt, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string AlarmVolume
        {
            get { return _alarmVolume; }
            set
            {
                this.RaisePropertyChanged(() => AlarmVolume, ref _alarmVolume, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string PhotoPolicy
        {
            get { return _photoPolicy; }
            set
            {
                this.RaisePropertyChanged(() => PhotoPolicy, ref _photoPolicy, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string PhotoTimeInterval
        {
            get { return _photoTimeInterval; }
            set
            {
                this.RaisePropertyChanged(() => PhotoTimeInterval, ref _photoTimeInterval, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string PhotoDistInterval
        {
            get { return _photoDistInterval; }
            set
            {
                this.RaisePropertyChanged(() => PhotoDistInterval, ref _photoDistInterval, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string PhotoNumOneTime
        {
            get { return _photoNumOneTime; }
            set
            {
                this.RaisePropertyChanged(() => PhotoNumOneTime, ref _photoNumOneTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string TimeIntervalOneTime
        {
            get { return _timeIntervalOneTime; }
            set
            {
                this.RaisePropertyChanged(() => TimeIntervalOneTime, ref _timeIntervalOneTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string PhotoResolution
        {
            get { return _photoResolution; }
            set
            {
                this.RaisePropertyChanged(() => PhotoResolution, ref _photoResolution, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string VideoResolution
        {
            get { return _videoResolution; }
            set
            {
                this.RaisePropertyChanged(() => VideoResolution, ref _videoResolution, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string EventEnable
        {
            get { return _eventEnable; }
            set
            {
                this.RaisePropertyChanged(() => EventEnable, ref _eventEnable, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string AlarmEnableByProvince
        {
            get { return _alarmEnableByProvince; }
            set
            {
                this.RaisePropertyChanged(() => AlarmEnableByProvince, ref _alarmEnableByProvince, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string AlarmEnableMask
        {
            get { return _alarmEnableMask; }
            set
            {
                this.RaisePropertyChanged(() => AlarmEnableMask, ref _alarmEnableMask, value);
            }
        }

        /// <summary>
        /// These two have no ParamBlock tag: LoadParams still fills them from matching keys, but
        /// FormatParams skips them, so they are never written back.
        /// </summary>
        public string AdasParamVer { get; set; }
        public string ProvinceAdasEnable { get; set; }

        [ParamBlock("AdasPara")]
        public string AlarmEnable
        {
            get { return _alarmEnable; }
            set
            {
                this.RaisePropertyChanged(() => AlarmEnable, ref _alarmEnable, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string BlockDistLmtTime
        {
            get { return _blockDistLmtTime; }
            set
            {
                this.RaisePropertyChanged(() => BlockDistLmtTime, ref _blockDistLmtTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string BlockSpdLmtLevel
        {
            get { return _blockSpdLmtLevel; }
            set
            {
                this.RaisePropertyChanged(() => BlockSpdLmtLevel, ref _blockSpdLmtLevel, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string BlockAlmRecTime
        {
            get { return _blockAlmRecTime; }
            set
            {
                this.RaisePropertyChanged(() => BlockAlmRecTime, ref _blockAlmRecTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string BlockAlmPhotoNum
        {
            get { return _blockAlmPhotoNum; }
            set
            {
                this.RaisePropertyChanged(() => BlockAlmPhotoNum, ref _blockAlmPhotoNum, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string BlockAlmPhotoInterval
        {
            get { return _blockAlmPhotoInterval; }
            set
            {
                this.RaisePropertyChanged(() => BlockAlmPhotoInterval, ref _blockAlmPhotoInterval, value);
            }
        }

        /// <summary>
        /// From here the FV_, LDW_, FCW_, Passer_, Distance_ and AlmFuncLoss_ prefixes are just
        /// part of each key; FormatParams writes them in the order reflection returns the
        /// properties, not grouped by prefix.
        /// </summary>
        [ParamBlock("AdasPara")]
        public string FV_SpdLmt
        {
            get { return _FV_SpdLmt; }
            set
            {
                this.RaisePropertyChanged(() => FV_SpdLmt, ref _FV_SpdLmt, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string FV_RecTime
        {
            get { return _FV_RecTime; }
            set
            {
                this.RaisePropertyChanged(() => FV_RecTime, ref _FV_RecTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string FV_PhotoNum
        {
            get { return _FV_PhotoNum; }
            set
            {
                this.RaisePropertyChanged(() => FV_PhotoNum, ref _FV_PhotoNum, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string FV_PhotoInterval
        {
            get { return _FV_PhotoInterval; }
            set
            {
                this.RaisePropertyChanged(() => FV_PhotoInterval, ref _FV_PhotoInterval, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string LDW_SpdLmt
        {
            get { return _LDW_SpdLmt; }
            set
            {
                this.RaisePropertyChanged(() => LDW_SpdLmt, ref _LDW_SpdLmt, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string LDW_RecTime
        {
            get { return _LDW_RecTime; }
            set
            {
                this.RaisePropertyChanged(() => LDW_RecTime, ref _LDW_RecTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string LDW_PhotoNum
        {
            get { return _LDW_PhotoNum; }
            set
            {
                this.RaisePropertyChanged(() => LDW_PhotoNum, ref _LDW_PhotoNum, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string LDW_PhotoInterval
        {
            get { return _LDW_PhotoInterval; }
            set
            {
                this.RaisePropertyChanged(() => LDW_PhotoInterval, ref _LDW_PhotoInterval, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string FCW_TimeLmt
        {
            get { return _FCW_TimeLmt; }
            set
            {
                this.RaisePropertyChanged(() => FCW_TimeLmt, ref _FCW_TimeLmt, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string FCW_SpdLevLmt
        {
            get { return _FCW_SpdLevLmt; }
            set
            {
                this.RaisePropertyChanged(() => FCW_SpdLevLmt, ref _FCW_SpdLevLmt, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string FCW_RecTime
        {
            get { return _FCW_RecTime; }
            set
            {
                this.RaisePropertyChanged(() => FCW_RecTime, ref _FCW_RecTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string FCW_PhotoNum
        {
            get { return _FCW_PhotoNum; }
            set
            {
                this.RaisePropertyChanged(() => FCW_PhotoNum, ref _FCW_PhotoNum, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string FCW_PhotoInterval
        {
            get { return _FCW_PhotoInterval; }
            set
            {
                this.RaisePropertyChanged(() => FCW_PhotoInterval, ref _FCW_PhotoInterval, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Passer_TimeLmt
        {
            get { return _Passer_TimeLmt; }
            set
            {
                this.RaisePropertyChanged(() => Passer_TimeLmt, ref _Passer_TimeLmt, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Passer_SpdLevLmt
        {
            get { return _Passer_SpdLevLmt; }
            set
            {
                this.RaisePropertyChanged(() => Passer_SpdLevLmt, ref _Passer_SpdLevLmt, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Passer_RecTime
        {
            get { return _Passer_RecTime; }
            set
            {
                this.RaisePropertyChanged(() => Passer_RecTime, ref _Passer_RecTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Passer_PhotoNum
        {
            get { return _Passer_PhotoNum; }
            set
            {
                this.RaisePropertyChanged(() => Passer_PhotoNum, ref _Passer_PhotoNum, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Passer_PhotoInterval
        {
            get { return _Passer_PhotoInterval; }
            set
            {
                this.RaisePropertyChanged(() => Passer_PhotoInterval, ref _Passer_PhotoInterval, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Distance_SpdLmt
        {
            get { return _distance_SpdLmt; }
            set
            {
                this.RaisePropertyChanged(() => Distance_SpdLmt, ref _distance_SpdLmt, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Distance_Lmt
        {
            get { return _distance_Lmt; }
            set
            {
                this.RaisePropertyChanged(() => Distance_Lmt, ref _distance_Lmt, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Distance_RecTime
        {
            get { return _distance_RecTime; }
            set
            {
                this.RaisePropertyChanged(() => Distance_RecTime, ref _distance_RecTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Distance_PhotoNum
        {
            get { return _distance_PhotoNum; }
            set
            {
                this.RaisePropertyChanged(() => Distance_PhotoNum, ref _distance_PhotoNum, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string Distance_PhotoInterval
        {
            get { return _distance_PhotoInterval; }
            set
            {
                this.RaisePropertyChanged(() => Distance_PhotoInterval, ref _distance_PhotoInterval, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string AlmFuncLoss_RecTime
        {
            get { return _almFuncLoss_RecTime; }
            set
            {
                this.RaisePropertyChanged(() => AlmFuncLoss_RecTime, ref _almFuncLoss_RecTime, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string AlmFuncLoss_PhotoNum
        {
            get { return _almFuncLoss_PhotoNum; }
            set
            {
                this.RaisePropertyChanged(() => AlmFuncLoss_PhotoNum, ref _almFuncLoss_PhotoNum, value);
            }
        }

        [ParamBlock("AdasPara")]
        public string AlmFuncLoss_PhotoInterval
        {
            get { return _almFuncLoss_PhotoInterval; }
            set
            {
                this.RaisePropertyChanged(() => AlmFuncLoss_PhotoInterval, ref _almFuncLoss_PhotoInterval, value);
            }
        }

        /// <summary>
        /// Backing fields start as null; LoadParams assigns only those whose property names appear
        /// as keys (plus the AlarmEnableMask default), so the rest stay null until a setter runs.
        /// </summary>
        private string _speedAlarmLmt;
        private string _alarmVolume;
        private string _photoPolicy;
        private string _photoTimeInterval;
        private string _photoDistInterval;
        private string _photoNumOneTime;
        private string _timeIntervalOneTime;
        private string _photoResolution;
        private string _videoResolution;
        private string _eventEnable;
        private string _alarmEnableByProvince;
        private string _alarmEnableMask;
        private string _alarmEnable;
        private string _blockDistLmtTime;
        private string _blockSpdLmtLevel;
        private string _blockAlmRecTime;
        private string _blockAlmPhotoNum;
        private string _blockAlmPhotoInterval;
        private string _FV_SpdLmt;
        private string _FV_RecTime;
        private string _FV_PhotoNum;
        private string _FV_PhotoInterval;
        private string _LDW_SpdLmt;
        private string _LDW_RecTime;
        private string _LDW_PhotoNum;
        private string _LDW_PhotoInterval;
        private string _FCW_TimeLmt;
        private string _FCW_SpdLevLmt;
        private string _FCW_RecTime;
        private string _FCW_PhotoNum;
        private string _FCW_PhotoInterval;
        private string _Passer_TimeLmt;
        private string _Passer_SpdLevLmt;
        private string _Passer_RecTime;
        private string _Passer_PhotoNum;
        private string _Passer_PhotoInterval;
        private string _distance_SpdLmt;
        private string _distance_Lmt;
        private string _distance_RecTime;
        private string _distance_PhotoNum;
        private string _distance_PhotoInterval;
        private string _almFuncLoss_RecTime;
        private string _almFuncLoss_PhotoNum;
        private string _almFuncLoss_PhotoInterval;

        /// <summary>
        /// Parses text such as "SpeedAlarmLmt = 30, AlarmVolume=5, EventEnable" and copies it onto
        /// same-named properties: SpeedAlarmLmt becomes "30", AlarmVolume "5" and EventEnable the
        /// empty string. Null or empty input returns without marking the model loaded, so a later
        /// call can still load it.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            // Any exception, such as a repeated key, is only logged; _hasLoaded then stays false,
            // so the next call parses again and replaces _prevCfgStr.
            try
            {
                if (_hasLoaded)
                {
                    return;
                }
                if (string.IsNullOrEmpty(cfgStr))
                {
                    return;
                }
                _prevCfgStr = cfgStr; // 初始化源值
                // Contains is a plain substring test over the whole text, so the name appearing
                // anywhere, even inside another key or a value, suppresses the default; when it is
                // absent no parsed key can overwrite the default set here.
                if (!cfgStr.Contains("AlarmEnableMask"))
                {
                    AlarmEnableMask = "73727"; // 默认值
                }
                // Split keeps empty pieces, so a trailing comma yields an empty item that becomes
                // an empty key with an empty value.
                var cfgList = cfgStr.Split(',').ToList();
                Dictionary<string, string> keyValues = new Dictionary<string, string>();

                if (!cfgList.Any())
                {
                    return;
                }

                cfgList.ForEach(s =>
                {
                    // A piece with no '=' gives a key with an empty value, one '=' gives a trimmed
                    // pair, and a piece with two or more '=' (e.g. "A=B=C", three parts) is
                    // dropped without notice.
                    var split = s.Split('=');
                    if (split.Length == 1)
                    {
                        // Dictionary.Add throws on a key seen twice (e.g. "A=1,A=2", or two empty
                        // pieces); that aborts the load before any property is set, though
                        // _prevCfgStr and the AlarmEnableMask default are already in place.
                        keyValues.Add(split.First().Trim(), "");
                    }
                    else if (split.Length == 2)
                    {
                        keyValues.Add(split.First().Trim(), split.Last().Trim());
                    }
                });

                {
                    // Every public property of the runtime type is matched by exact,
                    // case-sensitive name; keys with no property are ignored and properties with
                    // no key keep their current value.
                    GetType().GetProperties().ToList().ForEach(p =>
                    {
                        if (keyValues.ContainsKey(p.Name))
                        {
                            // SetValue goes through the property's setter, so each loaded value
                            // passes through RaisePropertyChanged.
                            p.SetValue(this, keyValues[p.Name]);
                        }
                    });
                }
                // Reached only when every value was applied, which freezes the baseline against
                // further LoadParams calls.
                _hasLoaded = true;
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug(e.Message);
            }
        }

        /// <summary>
        /// Builds the text sent back: per block a "[name]" line, then "key = value" pairs joined by
        /// commas. With saveAllParams false only properties whose current value differs from the
        /// baseline are written; with true every tagged property found in the baseline is written.
        /// E.g. with a baseline of SpeedAlarmLmt "30" and AlarmVolume "5", and AlarmVolume later
        /// set to "6", the default output holds only "AlarmVolume = 6", while saveAllParams gives
        /// "SpeedAlarmLmt = 30,AlarmVolume = 6".
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder sb = new StringBuilder();
            // Maps each block name to its tagged properties in the order GetProperties returns
            // them; that order is the order of keys in the output.
            Dictionary<string, List<PropertyInfo>> cache = new Dictionary<string, List<PropertyInfo>>();
            GetType().GetProperties().ToList().ForEach(p =>
            {
                ParamBlockAttribute paramBlock = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                // Properties without the tag, or whose tag names an empty block, are left out;
                // this excludes AdasParamVer and ProvinceAdasEnable.
                if (paramBlock == null || string.IsNullOrEmpty(paramBlock.ParamBlock))
                {
                    return;
                }
                if (cache.ContainsKey(paramBlock.ParamBlock))
                {
                    cache[paramBlock.ParamBlock].Add(p);
                }
                else
                {
                    List<PropertyInfo> list = new List<PropertyInfo>()
                    {
                        p
                    };
                    cache.Add(paramBlock.ParamBlock, list);
                }
            });

            Dictionary<string, string> srcParams = new Dictionary<string, string>();
            // srcParams is filled from the text kept at load; only property names present in it
            // are ever written, so a value set for a key the baseline lacks is not emitted.
            GetSrcParamDict(_prevCfgStr, srcParams);

            cache.ToList().ForEach(kv =>
            {
                // A header is written for each block even if no pair follows; the assembled text
                // is handed to RemoveEmptyTags afterwards.
                sb.AppendLine(string.Format("[{0}]", kv.Key));
                kv.Value.ForEach(
                    p =>
                    {
                        var key = p.Name;
                        if (srcParams.ContainsKey(key))
                        {
                            // The current value is fetched by name through ModelBase's helper and
                            // compared to the baseline string with Equals, an exact,
                            // case-sensitive match.
                            var value = GetObjectPropertyValue(this, p.Name);
                            if (saveAllParams)
                            {
                                // Written even when unchanged, but still only for keys present in
                                // the baseline.
                                sb.Append(key + " = " + value + ",");
                            }
                            else
                            {
                                if (!srcParams[key].Equals(value))
                                {
                                    sb.Append(key + " = " + value + ",");
                                }
                            }
                        }
                    }
                );
                // Drops the block's last character: the trailing comma when at least one pair was
                // written, otherwise the final character of the header line's newline, after which
                // "\r\n" closes the block.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            string result = sb.ToString();
            // RemoveEmptyTags receives the block map and the assembled text; the replacement after
            // it strips any comma left directly before a line break.
            result = RemoveEmptyTags(cache, result);
            result = result.Replace(",\r\n", "\r\n");
            return result;
        }
    }
}
