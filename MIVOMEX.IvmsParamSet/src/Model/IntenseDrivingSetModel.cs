/*
 * Holds the intense-driving alarm parameters as string properties tagged with the
 * "IntenseAlarmPara" block, plus seven display flags. LoadParams fills the tagged properties by
 * matching "name = value" entries against property names through reflection, then sets the flags
 * from bits of the mask value. FormatParams groups tagged properties by block and writes "name =
 * value" entries under a bracketed header. It writes only names present in the loaded text and,
 * unless every parameter is requested, only values that differ from that text. LoadParams takes
 * effect once per instance, and FormatParams depends on its saved text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Utilities;

namespace MIVOMEX.ParamSet.Model
{
    public class IntenseDrivingSetModel : ModelBase, IOperateParams
    {
        private string _abnorFlameoutAlarmEngineSpeedLmt;
        private string _abnorFlameoutAlarmSpeedLmt;
        private string _abnorFlameoutAlarmTimeLmt;
        private string _coastingNeutralAlarmEngineSpeedLmt;
        private string _coastingNeutralAlarmSpeedLmt;
        private string _coastingNeutralAlarmTimeLmt;
        private string _engineTurnAlarmEngineSpeedLmt;
        private string _engineTurnAlarmSpeedLmt;
        private string _engineTurnAlarmTimeLmt;
        /// <summary>
        /// Set once the properties have been assigned, so later LoadParams calls leave the loaded
        /// values untouched.
        /// </summary>
        private bool _hasLoaded;

        private string _idlingAlarmEngineSpeedLmt;
        private string _idlingAlarmSpeedLmt;
        private string _idlingAlarmTimeLmt;
        private string _intenseDrvingAlarmEn;
        private string _intenseDrvingAlarmMask;
        /// <summary>
        /// Raw text from the first load; FormatParams parses it again to decide which names to
        /// write and to compare values.
        /// </summary>
        private string _prevCfgStr;
        private string _rapidACCAlarmGravityLmt;
        private string _rapidACCAlarmTimeLmt;
        private string _rapidDECAlarmGravityLmt;
        private string _rapidDECAlarmTimeLmt;
        private string _rapidTurnAlarmGravityLmt;
        private string _rapidTurnAlarmTimeLmt;
        /// <summary>
        /// Initial display state used when the loaded text has no mask: five flags start true,
        /// while the rapid-acceleration and rapid-braking flags start false.
        /// </summary>
        private bool _showRapidAccAlarm;
        private bool _showRapidBreakingAlarm;
        private bool _showRapidTurnAlarm = true;
        private bool _ShowIdlingSpeedAlarm = true;
        private bool _ShowAbnormalEngineOffAlarm = true;
        private bool _showCoastingInNeutralAlarm = true;
        private bool _showRapidRotationalSpeedAlarm = true;

        #region Params

        /// <summary>
        /// The block name groups this property into the "[IntenseAlarmPara]" section written by
        /// FormatParams.
        /// </summary>
        [ParamBlock("IntenseAlarmPara")]
        public string IntenseDrvingAlarmEn
        {
            get => _intenseDrvingAlarmEn;
            set => RaisePropertyChanged(() => IntenseDrvingAlarmEn, ref _intenseDrvingAlarmEn, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string RapidACCAlarmTimeLmt
        {
            get => _rapidACCAlarmTimeLmt;
            set => RaisePropertyChanged(() => RapidACCAlarmTimeLmt, ref _rapidACCAlarmTimeLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string RapidACCAlarmGravityLmt
        {
            get => _rapidACCAlarmGravityLmt;
            set => RaisePropertyChanged(() => RapidACCAlarmGravityLmt, ref _rapidACCAlarmGravityLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string RapidDECAlarmTimeLmt
        {
            get => _rapidDECAlarmTimeLmt;
            set => RaisePropertyChanged(() => RapidDECAlarmTimeLmt, ref _rapidDECAlarmTimeLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string RapidDECAlarmGravityLmt
        {
            get => _rapidDECAlarmGravityLmt;
            set => RaisePropertyChanged(() => RapidDECAlarmGravityLmt, ref _rapidDECAlarmGravityLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string RapidTurnAlarmTimeLmt
        {
            get => _rapidTurnAlarmTimeLmt;
            set => RaisePropertyChanged(() => RapidTurnAlarmTimeLmt, ref _rapidTurnAlarmTimeLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string RapidTurnAlarmGravityLmt
        {
            get => _rapidTurnAlarmGravityLmt;
            set => RaisePropertyChanged(() => RapidTurnAlarmGravityLmt, ref _rapidTurnAlarmGravityLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string IdlingAlarmTimeLmt
        {
            get => _idlingAlarmTimeLmt;
            set => RaisePropertyChanged(() => IdlingAlarmTimeLmt, ref _idlingAlarmTimeLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string IdlingAlarmSpeedLmt
        {
            get => _idlingAlarmSpeedLmt;
            set => RaisePropertyChanged(() => IdlingAlarmSpeedLmt, ref _idlingAlarmSpeedLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string IdlingAlarmEngineSpeedLmt
        {
            get => _idlingAlarmEngineSpeedLmt;
            set => RaisePropertyChanged(() => IdlingAlarmEngineSpeedLmt, ref _idlingAlarmEngineSpeedLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string AbnorFlameoutAlarmTimeLmt
        {
            get => _abnorFlameoutAlarmTimeLmt;
            set => RaisePropertyChanged(() => AbnorFlameoutAlarmTimeLmt, ref _abnorFlameoutAlarmTimeLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string AbnorFlameoutAlarmSpeedLmt
        {
            get => _abnorFlameoutAlarmSpeedLmt;
            set => RaisePropertyChanged(() => AbnorFlameoutAlarmSpeedLmt, ref _abnorFlameoutAlarmSpeedLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string AbnorFlameoutAlarmEngineSpeedLmt
        {
            get => _abnorFlameoutAlarmEngineSpeedLmt;
            set => RaisePropertyChanged(() => AbnorFlameoutAlarmEngineSpeedLmt, ref _abnorFlameoutAlarmEngineSpeedLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string CoastingNeutralAlarmTimeLmt
        {
            get => _coastingNeutralAlarmTimeLmt;
            set => RaisePropertyChanged(() => CoastingNeutralAlarmTimeLmt, ref _coastingNeutralAlarmTimeLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string CoastingNeutralAlarmSpeedLmt
        {
            get => _coastingNeutralAlarmSpeedLmt;
            set => RaisePropertyChanged(() => CoastingNeutralAlarmSpeedLmt, ref _coastingNeutralAlarmSpeedLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string CoastingNeutralAlarmEngineSpeedLmt
        {
            get => _coastingNeutralAlarmEngineSpeedLmt;
            set => RaisePropertyChanged(() => CoastingNeutralAlarmEngineSpeedLmt, ref _coastingNeutralAlarmEngineSpeedLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string EngineTurnAlarmTimeLmt
        {
            get => _engineTurnAlarmTimeLmt;
            set => RaisePropertyChanged(() => EngineTurnAlarmTimeLmt, ref _engineTurnAlarmTimeLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string EngineTurnAlarmSpeedLmt
        {
            get => _engineTurnAlarmSpeedLmt;
            set => RaisePropertyChanged(() => EngineTurnAlarmSpeedLmt, ref _engineTurnAlarmSpeedLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string EngineTurnAlarmEngineSpeedLmt
        {
            get => _engineTurnAlarmEngineSpeedLmt;
            set => RaisePropertyChanged(() => EngineTurnAlarmEngineSpeedLmt, ref _engineTurnAlarmEngineSpeedLmt, value);
        }

        [ParamBlock("IntenseAlarmPara")]
        public string IntenseDrvingAlarmMask
        {
            get => _intenseDrvingAlarmMask;
            set => RaisePropertyChanged(() => IntenseDrvingAlarmMask, ref _intenseDrvingAlarmMask, value);
        }

        #endregion

        /// <summary>
        /// The display flags carry no ParamBlock attribute, so FormatParams never writes them; they
        /// follow the mask only when a load reads it.
        /// </summary>
        public bool ShowRapidAccAlarm
        {
            get => _showRapidAccAlarm;
            set => RaisePropertyChanged(() => ShowRapidAccAlarm, ref _showRapidAccAlarm, value);
        }

        public bool ShowRapidBreakingAlarm
        {
            get => _showRapidBreakingAlarm;
            set => RaisePropertyChanged(() => ShowRapidBreakingAlarm, ref _showRapidBreakingAlarm, value);
        }

        public bool ShowRapidTurnAlarm
        {
            get => _showRapidTurnAlarm;
            set => RaisePropertyChanged(() => ShowRapidTurnAlarm, ref _showRapidTurnAlarm, value);
        }

        public bool ShowIdlingSpeedAlarm
        {
            get => _ShowIdlingSpeedAlarm;
            set => RaisePropertyChanged(() => ShowIdlingSpeedAlarm, ref _ShowIdlingSpeedAlarm, value);
        }

        public bool ShowAbnormalEngineOffAlarm
        {
            get => _ShowAbnormalEngineOffAlarm;
            set => RaisePropertyChanged(() => ShowAbnormalEngineOffAlarm, ref _ShowAbnormalEngineOffAlarm, value);
        }

        public bool ShowCoastingInNeutralAlarm
        {
            get => _showCoastingInNeutralAlarm;
            set => RaisePropertyChanged(() => ShowCoastingInNeutralAlarm, ref _showCoastingInNeutralAlarm, value);
        }

        public bool ShowRapidRotationalSpeedAlarm
        {
            get => _showRapidRotationalSpeedAlarm;
            set => RaisePropertyChanged(() => ShowRapidRotationalSpeedAlarm, ref _showRapidRotationalSpeedAlarm, value);
        }

        #region Implements of Interface IOperateParams

        /// <summary>
        /// Loads at most once. Errors are caught and logged, so a failure partway through leaves
        /// whatever was already assigned.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            try
            {
                if (_hasLoaded) return;
                if (string.IsNullOrEmpty(cfgStr)) return;
                _prevCfgStr = cfgStr;
                var lstBodyParams = cfgStr.Split(',').ToList();
                var keyValues = new Dictionary<string, string>();
                if (!lstBodyParams.Any()) return;
                lstBodyParams.ForEach(s =>
                {
                    // An entry without '=' maps its trimmed name to an empty string. An entry with
                    // more than one '=' is skipped.
                    var paraArray = s.Split('=');
                    if (paraArray.Length == 1)
                    {
                        // Dictionary.Add throws on a repeated name; the catch below logs it before
                        // any property is set and before the loaded flag is set.
                        keyValues.Add(paraArray.First().Trim(), "");
                    }
                    else if (paraArray.Length == 2)
                    {
                        keyValues.Add(paraArray.First().Trim(), paraArray.Last().Trim());
                    }
                });

                //给每个属性赋值
                GetType().GetProperties().ToList().ForEach(p =>
                {
                    if (keyValues.ContainsKey(p.Name))
                    {
                        p.SetValue(this, keyValues[p.Name]);
                    }
                });

                //页面上的属性加载
                _hasLoaded = true;

                if (!string.IsNullOrEmpty(IntenseDrvingAlarmMask))
                {
                    // The mask is parsed as a decimal integer; text that is not a number makes
                    // Convert.ToInt32 throw, the catch logs it, and the flags keep their previous
                    // values.
                    var mask = Convert.ToInt32(IntenseDrvingAlarmMask);
                    // Bit positions 0 through 6, read by BitHelper.BitGet, drive the seven flags
                    // in declaration order; a bit equal to 1 shows the alarm.
                    ShowRapidAccAlarm = BitHelper.BitGet(0, mask) == 1;
                    ShowRapidBreakingAlarm = BitHelper.BitGet(1, mask) == 1;
                    ShowRapidTurnAlarm = BitHelper.BitGet(2, mask) == 1;
                    ShowIdlingSpeedAlarm = BitHelper.BitGet(3, mask) == 1;
                    ShowAbnormalEngineOffAlarm = BitHelper.BitGet(4, mask) == 1;
                    ShowCoastingInNeutralAlarm = BitHelper.BitGet(5, mask) == 1;
                    ShowRapidRotationalSpeedAlarm = BitHelper.BitGet(6, mask) == 1;
                }
            }
            catch (Exception exp)
            {
                CommonHelper.LogDebug(exp.Message);
            }
        }

        /// <summary>
        /// Produces a bracketed header per block followed by comma-joined "name = value" entries,
        /// with empty blocks cleaned up at the end.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            // Maps each block name to its tagged properties in reflection order; properties
            // without the attribute or with an empty block name are skipped.
            var cache = new Dictionary<string, List<PropertyInfo>>();

            GetType().GetProperties().ToList().ForEach(p =>
            {
                var headAttr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (headAttr == null || string.IsNullOrEmpty(headAttr.ParamBlock)) return;
                if (cache.ContainsKey(headAttr.ParamBlock))
                {
                    cache[headAttr.ParamBlock].Add(p);
                }
                else
                {
                    var lstProps = new List<PropertyInfo> { p };
                    cache.Add(headAttr.ParamBlock, lstProps);
                }
            });

            var srcParams = new Dictionary<string, string>();
            // Rebuilds the name-to-value map from the loaded text, which serves as the filter for
            // what may be written.
            GetSrcParamDict(_prevCfgStr, srcParams);

            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    var paraName = p.Name;
                    // Names absent from the loaded text are never written, even when saveAllParams
                    // is true.
                    if (srcParams.ContainsKey(paraName))
                    {
                        var modifiedValue = GetObjectPropertyValue(this, p.Name);
                        if (saveAllParams)
                        {
                            sb.Append(paraName + " = " + modifiedValue + ",");
                        }
                        else
                        {
                            // Compares the loaded string with the current value using Equals, so
                            // only edited parameters are written in the default mode.
                            if (!srcParams[paraName].Equals(modifiedValue))
                            {
                                sb.Append(paraName + " = " + modifiedValue + ",");
                            }
                        }
                    }
                });
                // Drops the last character, which is the comma after the final entry when at least
                // one entry was written for the block.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });

            var cfgPara = sb.ToString();
            //清理空行
            cfgPara = RemoveEmptyTags(cache, cfgPara);
            // Removes any comma still standing directly before a line end.
            cfgPara = cfgPara.Replace(",\r\n", "\r\n");
            return cfgPara;
        }

        #endregion
    }
}
