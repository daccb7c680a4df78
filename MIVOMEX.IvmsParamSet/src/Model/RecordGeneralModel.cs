/*
 * Holds the general recording settings as string properties, fills them from a comma-separated
 * key=value string, and writes them back as an INI-style section. LoadParams has to run first with
 * a non-empty string. It keeps that string, turns on the Show flags when certain key names occur
 * in it, and copies each value into the public property whose name equals the key. FormatParams
 * hands off to SaveIniParams, which groups the ParamBlock-tagged properties by block name and
 * reparses the kept string through GetSrcParamDict as a baseline. It then writes only keys that
 * baseline holds: either all of them or just the changed ones, with the Adas, Dsm and Bsd channel
 * and duration keys written as pairs. When IsJt is true, the section header gets a JT1076 prefix.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Prism.Commands;
using System.Text;
using System.Windows;
using Prism.Events;
using MIVOMEX.Framework.Utilities;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// 录像常规设置model
    /// </summary>
    public class RecordGeneralModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Backing fields for the settings; every value stays a raw string exactly as parsed, with
        /// no numeric conversion or range check anywhere in this class.
        /// </summary>
        private string _AccOffRecTime;
        private string _accRecOffSel;
        private string _adasAlarmRecVidNum;
        private string _adasChn;
        private string _alarmDelayTime;
        private string _alarmOutTm;
        private string _alarmProtectTm;
        private string _alarmRecOffset;
        private string _alarmValidTm;
        private string _autoCover;
        private string _autoUploadChn;
        private string _bsdAlarmRecVidNum;
        private string _bsdChn;
        private string _pedalSnapChn;
        private string _devMaxChNum;
        private string _downLoadRecOn;
        private string _dsmAlarmRecVidNum;
        private string _dsmChn;
        /// <summary>
        /// Set at the end of the first LoadParams that gets a non-empty string; once true, every
        /// later LoadParams returns at once, and nothing in this class sets it back.
        /// </summary>
        private bool _hasLoaded;
        private string _ipcNum;
        private string _isVideoEncrypt;
        private string _key;
        private string _liveViewMode;
        private string _outVolume;
        private string _packetTime;
        /// <summary>
        /// The string given to the successful LoadParams, used by SaveIniParams as the baseline for
        /// change detection; SaveIniParams calls Contains on it, so FormatParams before a
        /// successful load throws NullReferenceException.
        /// </summary>
        private string _prevCfgStr;
        private string _recMode;
        private string _recordType;
        private string _sysNorm;
        private string _ttsVolume;
        private string _isSupportMultiRec;
        private string _subStreamRecordChnBits;
        private string _osdTextSize;
        private string _recordDelete;
        private string _snapStream;
        private string _RecordDeleteSwitch;
        private string _gpsFenceSwitch;
        private string _vidEncryptChn;
        private string _accRecOffMultiSel;
        private string _fenceRecording;
        private string _DsmKey;
        private string _isSupportDiskCapacitySet;
        private string _subRecPercentage;
        private string _isUploadAlarmFile;

        /// <summary>
        /// 是通标协议
        /// </summary>
        public bool IsJt { get; set; }

        /// <summary>
        /// Each property tagged ParamBlock("RecordSet") is grouped into that INI section by
        /// SaveIniParams, and its name must equal the config key exactly, case included, because
        /// both load and save match on PropertyInfo.Name; renaming one, such as devMaxChNum or
        /// osdTextSize, breaks both directions for that key.
        /// </summary>
        [ParamBlock("RecordSet")]
        public string SysNorm {
            get
            {
                return _sysNorm;
            }
            set
            {
                RaisePropertyChanged(() => SysNorm, ref _sysNorm, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string RecMode
        {
            get
            {
                return _recMode;
            }
            set
            {
                RaisePropertyChanged(() => RecMode, ref _recMode, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string AutoCover
        {
            get
            {
                return _autoCover;
            }
            set
            {
                RaisePropertyChanged(() => AutoCover, ref _autoCover, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string PacketTime
        {
            get
            {
                return _packetTime;
            }
            set
            {
                RaisePropertyChanged(() => PacketTime, ref _packetTime, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string AlarmValidTm
        {
            get
            {
                return _alarmValidTm;
            }
            set
            {
                RaisePropertyChanged(() => AlarmValidTm, ref _alarmValidTm, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string AlarmOutTm
        {
            get
            {
                return _alarmOutTm;
            }
            set
            {
                RaisePropertyChanged(() => AlarmOutTm, ref _alarmOutTm, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string AlarmProtectTm
        {
            get
            {
                return _alarmProtectTm;
            }
            set
            {
                RaisePropertyChanged(() => AlarmProtectTm, ref _alarmProtectTm, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string AlarmDelayTime
        {
            get { return _alarmDelayTime; }
            set { RaisePropertyChanged(() => AlarmDelayTime, ref _alarmDelayTime, value); }
        }

        [ParamBlock("RecordSet")]
        public string IsVideoEncrypt
        {
            get
            {
                return _isVideoEncrypt;
            }
            set
            {
                RaisePropertyChanged(() => IsVideoEncrypt, ref _isVideoEncrypt, value);
            }
        }
        /// <summary>
        /// 视频加密密匙
        /// </summary>
        [ParamBlock("RecordSet")]
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                RaisePropertyChanged(() => Key, ref _key, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string VidEncryptChn
        {
            get
            {
                return _vidEncryptChn;
            }
            set
            {
                RaisePropertyChanged(() => VidEncryptChn, ref _vidEncryptChn, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string DownLoadRecOn
        {
            get { return _downLoadRecOn; }
            set
            {
                RaisePropertyChanged(() => DownLoadRecOn, ref _downLoadRecOn, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string RecordType
        {
            get { return _recordType; }
            set { RaisePropertyChanged(() => RecordType, ref _recordType, value); }
        }

        [ParamBlock("RecordSet")]
        public string AccRecOffSel
        {
            get
            {
                return _accRecOffSel;
            }
            set
            {
                RaisePropertyChanged(() => AccRecOffSel, ref _accRecOffSel, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string AccRecOffMultiSel
        {
            get
            {
                return _accRecOffMultiSel;
            }
            set
            {
                RaisePropertyChanged(() => AccRecOffMultiSel, ref _accRecOffMultiSel, value);
            }
        }

        /// <summary>
        /// 最大通道数
        /// </summary>
        [ParamBlock("RecordSet")]
        public string devMaxChNum
        {
            get
            {
                return _devMaxChNum;
            }
            set
            {
                RaisePropertyChanged(() => devMaxChNum, ref _devMaxChNum, value);
            }
        }


        /// <summary>
        /// 默认预览方式
        /// </summary>
        [ParamBlock("RecordSet")]
        public string LiveViewMode
        {
            get
            {
                return _liveViewMode;
            }
            set
            {
                RaisePropertyChanged(() => LiveViewMode, ref _liveViewMode, value);
            }
        }

        /// <summary>
        /// 外音量
        /// </summary>
        [ParamBlock("RecordSet")]
        public string outVolume
        {
            get
            {
                return _outVolume;
            }
            set
            {
                RaisePropertyChanged(() => outVolume, ref _outVolume, value);
            }
        }

        /// <summary>
        /// TTS 音量
        /// </summary>
        [ParamBlock("RecordSet")]
        public string TtsVolume
        {
            get
            {
                return _ttsVolume;
            }
            set
            {
                RaisePropertyChanged(() => TtsVolume, ref _ttsVolume, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string FenceRecording
        {
            get
            {
                return _fenceRecording;
            }
            set
            {
                RaisePropertyChanged(() => FenceRecording, ref _fenceRecording, value);
            }
        }

        [ParamBlock("RecordSet")]
        public string DsmKey
        {
            get
            {
                return _DsmKey;
            }
            set
            {
                RaisePropertyChanged(() => DsmKey, ref _DsmKey, value);
            }
        }

        /// <summary>
        /// TtsVolumeMin and TtsVolumeMax carry no ParamBlock, so LoadParams still fills them when
        /// the config string has keys of those names, but SaveIniParams never writes them back.
        /// </summary>
        private string _ttsVolumeMin;

        public string TtsVolumeMin
        {
            get { return _ttsVolumeMin; }
            set { Set(() => TtsVolumeMin, ref _ttsVolumeMin, value); }
        }

        private string _ttsVolumeMax;

        public string TtsVolumeMax
        {
            get { return _ttsVolumeMax; }
            set { Set(() => TtsVolumeMax, ref _ttsVolumeMax, value); }
        }

        [ParamBlock("RecordSet")]
        public string osdTextSize
        {
            get
            {
                return _osdTextSize;
            }
            set
            {
                RaisePropertyChanged(() => osdTextSize, ref _osdTextSize, value);
            }
        }


        /// <summary>
        /// Like TtsVolumeMin, it has no ParamBlock: it can be loaded by name from the config string
        /// but is never written by SaveIniParams.
        /// </summary>
        private string _osdTextSizeMask;

        public string osdTextSizeMask
        {
            get { return _osdTextSizeMask; }
            set { Set(() => osdTextSizeMask, ref _osdTextSizeMask, value); }
        }

        /// <summary>
        /// 震动报警联动录像摄像头通道
        ///<para> 例如3通道的设备，(1,0,1),表示震动报警会叠加录像第1和第3通道；</para>
        /// </summary>
        [ParamBlock("RecordSet")]
        public string AlarmRecOffset
        {
            get
            {
                return _alarmRecOffset;
            }
            set
            {
                RaisePropertyChanged(() => AlarmRecOffset, ref _alarmRecOffset, value);
            }
        }

        /// <summary>
        /// 报警上传格式  长度为7,0：不上传 1：上传，比如0000010表示报警上传第6个通道
        /// </summary>
        [ParamBlock("RecordSet")]
        public string AutoUploadChn
        {
            get
            {
                return _autoUploadChn;
            }
            set
            {
                RaisePropertyChanged(() => AutoUploadChn, ref _autoUploadChn, value);
            }
        }

        /// <summary>
        /// Adas报警通道
        /// </summary>
        [ParamBlock("RecordSet")]
        public string AdasChn
        {
            get
            {
                return _adasChn;
            }
            set
            {
                RaisePropertyChanged(() => AdasChn, ref _adasChn, value);
            }
        }

        /// <summary>
        /// Dsm报警通道
        /// </summary>
        [ParamBlock("RecordSet")]
        public string DsmChn
        {
            get
            {
                return _dsmChn;
            }
            set
            {
                RaisePropertyChanged(() => DsmChn, ref _dsmChn, value);
            }
        }

        /// <summary>
        /// Bsd报警通道
        /// </summary>
        [ParamBlock("RecordSet")]
        public string BsdChn
        {
            get
            {
                return _bsdChn;
            }
            set
            {
                RaisePropertyChanged(() => BsdChn, ref _bsdChn, value);
            }
        }

        /// <summary>
        /// Adas报警录像时长
        /// </summary>
        [ParamBlock("RecordSet")]
        public string AdasAlarmRecVidNum
        {
            get
            {
                return _adasAlarmRecVidNum;
            }
            set
            {
                RaisePropertyChanged(() => AdasAlarmRecVidNum, ref _adasAlarmRecVidNum, value);
            }
        }

        /// <summary>
        /// Dsm报警录像时长
        /// </summary>
        [ParamBlock("RecordSet")]
        public string DsmAlarmRecVidNum
        {
            get
            {
                return _dsmAlarmRecVidNum;
            }
            set
            {
                RaisePropertyChanged(() => DsmAlarmRecVidNum, ref _dsmAlarmRecVidNum, value);
            }
        }

        /// <summary>
        /// Bsd报警录像时长
        /// </summary>
        [ParamBlock("RecordSet")]
        public string BsdAlarmRecVidNum
        {
            get { return _bsdAlarmRecVidNum; }
            set { RaisePropertyChanged(() => BsdAlarmRecVidNum, ref _bsdAlarmRecVidNum, value); }
        }


        /// <summary>
        /// The text accOffRecTime appearing anywhere in the loaded string is what turns
        /// ShowAccOffRecTime on.
        /// </summary>
        [ParamBlock("RecordSet")]
        public string accOffRecTime
        {
            get
            {
                return _AccOffRecTime;
            }
            set
            {
                RaisePropertyChanged(() => accOffRecTime, ref _AccOffRecTime, value);
            }
        }

        /// <summary>
        /// Has no ParamBlock, so it is never written; LoadParams only ever sets it to true by a
        /// plain substring test, and nothing here sets it back to false.
        /// </summary>
        private bool _ShowAccOffRecTime;
        public bool ShowAccOffRecTime
        {
            get { return _ShowAccOffRecTime; }
            set
            {
                Set(() => ShowAccOffRecTime, ref _ShowAccOffRecTime, value);
            }
        }

        /// <summary>
        /// Turned on by LoadParams when the loaded string contains DsmKey; otherwise it stays
        /// false.
        /// </summary>
        private bool _ShowDsmKey;
        public bool ShowDsmKey
        {
            get { return _ShowDsmKey; }
            set { Set(() => ShowDsmKey, ref _ShowDsmKey, value); }
        }

        [ParamBlock("RecordSet")]
        public string IpcNum
        {
            get { return _ipcNum; }
            set { RaisePropertyChanged(() => IpcNum, ref _ipcNum, value); }
        }

        [ParamBlock("RecordSet")]
        public string isSupportMultiRec
        {
            get { return _isSupportMultiRec; }
            set { RaisePropertyChanged(() => isSupportMultiRec, ref _isSupportMultiRec, value); }
        }

        [ParamBlock("RecordSet")]
        public string subStreamRecordChnBits
        {
            get { return _subStreamRecordChnBits; }
            set { RaisePropertyChanged(() => subStreamRecordChnBits, ref _subStreamRecordChnBits, value); }
        }


        [ParamBlock("RecordSet")]
        public string RecordDeleteSwitch
        {
            get { return _RecordDeleteSwitch; }
            set { RaisePropertyChanged(() => RecordDeleteSwitch, ref _RecordDeleteSwitch, value); }
        }

        [ParamBlock("RecordSet")]
        public string RecordDelete
        {
            get { return _recordDelete; }
            set { RaisePropertyChanged(() => RecordDelete, ref _recordDelete, value); }
        }


        [ParamBlock("RecordSet")]
        public string pedalSnapChn
        {
            get { return _pedalSnapChn; }
            set { RaisePropertyChanged(() => pedalSnapChn, ref _pedalSnapChn, value); }
        }



        [ParamBlock("RecordSet")]
        public string SnapStream
        {
            get { return _snapStream; }
            set { RaisePropertyChanged(() => SnapStream, ref _snapStream, value); }
        }

        [ParamBlock("RecordSet")]
        public string GpsFenceSwitch
        {
            get
            {
                return _gpsFenceSwitch;
            }
            set
            {
                RaisePropertyChanged(() => GpsFenceSwitch, ref _gpsFenceSwitch, value);
            }
        }


        [ParamBlock("RecordSet")]
        public string isSupportDiskCapacitySet
        {
            get { return _isSupportDiskCapacitySet; }
            set { RaisePropertyChanged(() => isSupportDiskCapacitySet, ref _isSupportDiskCapacitySet, value); }
        }


        [ParamBlock("RecordSet")]
        public string subRecPercentage
        {
            get { return _subRecPercentage; }
            set { RaisePropertyChanged(() => subRecPercentage, ref _subRecPercentage, value); }
        }

        [ParamBlock("RecordSet")]
        public string IsUploadAlarmFile
        {
            get { return _isUploadAlarmFile; }
            set { RaisePropertyChanged(() => IsUploadAlarmFile, ref _isUploadAlarmFile, value); }
        }

        /// <summary>
        /// Turned on by LoadParams when the loaded string contains IsUploadAlarmFile; otherwise it
        /// stays false.
        /// </summary>
        private bool _ShowUploadAlarmFile;
        public bool ShowUploadAlarmFile
        {
            get { return _ShowUploadAlarmFile; }
            set
            {
                RaisePropertyChanged(() => ShowUploadAlarmFile, ref _ShowUploadAlarmFile, value);
            }
        }

        /// <summary>
        /// Runs at most once per instance; null or empty input leaves the model untouched and does
        /// not mark it loaded, so a later call with real text still loads.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded) return;
            if (string.IsNullOrEmpty(cfgStr)) return;

            // The flags test raw substrings, so a key name appearing inside another key or inside
            // a value also turns its flag on; for example, a key named DsmKeyOld would set
            // ShowDsmKey.
            if (cfgStr.Contains("accOffRecTime"))
            {
                ShowAccOffRecTime = true;
            }
            if (cfgStr.Contains("DsmKey"))
            {
                ShowDsmKey = true;
            }
            if (cfgStr.Contains("IsUploadAlarmFile"))
            {
                ShowUploadAlarmFile = true;
            }
            // Kept before parsing so SaveIniParams can later compare current values against this
            // original text.
            _prevCfgStr = cfgStr;
            // Entries split on commas only, so a value that itself contains a comma is cut into
            // two entries.
            List<string> cfgProps = cfgStr.Split(',').ToList();
            Dictionary<string, string> keyValues = new Dictionary<string, string>();

            if (!cfgProps.Any()) return;
            cfgProps.ForEach(s =>
            {
                // "RecMode = 1" gives key RecMode and value 1 after trimming, and "RecMode" alone
                // gives value "". An entry with two or more '=' is skipped. A trailing comma adds
                // an empty key, and a repeated key (including two empty entries from ",,") makes
                // Dictionary.Add throw ArgumentException, leaving _hasLoaded false.
                string[] splitRes = s.Split('=');
                if (splitRes.Length == 1)
                {
                    keyValues.Add(splitRes.First().Trim(), "");
                }
                else if (splitRes.Length == 2)
                {
                    keyValues.Add(splitRes.First().Trim(), splitRes.Last().Trim());
                }
            });

            // Every public property whose name is a key gets that string through reflection,
            // whether or not it has a ParamBlock; keys matching no property are dropped, and
            // properties with no key keep their current value.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (keyValues.ContainsKey(p.Name))
                {
                    p.SetValue(this, keyValues[p.Name]);
                }
            });
            // Set only after all values are copied, so an exception above leaves the model open to
            // another load.
            _hasLoaded = true;
        }


        /// <summary>
        /// Builds the INI text to save; SaveIniParams decides which keys appear.
        /// </summary>
        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return SaveIniParams(saveToMulti, saveAllParams);
        }

        private string SaveIniParams(bool saveToMulti, bool saveAllParams)
        {
            StringBuilder sb = new StringBuilder();
            // Maps each ParamBlock name to its properties in the order GetProperties yields them;
            // properties without the attribute, or with an empty block name, never reach the
            // output. Every tagged property here uses RecordSet, so one section results.
            Dictionary<string, List<PropertyInfo>> cache = new Dictionary<string, List<PropertyInfo>>();
            //参数块名称对应的参数名称
            GetType().GetProperties().ToList().ForEach(p =>
            {
                ParamBlockAttribute paramBlockAttr = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                if (paramBlockAttr == null || string.IsNullOrEmpty(paramBlockAttr.ParamBlock)) return;
                if (cache.ContainsKey(paramBlockAttr.ParamBlock))
                {
                    cache[paramBlockAttr.ParamBlock].Add(p);
                }
                else
                {
                    List<PropertyInfo> propertyList = new List<PropertyInfo>() { p };
                    cache.Add(paramBlockAttr.ParamBlock, propertyList);
                }
            });
            // Baseline values parsed from the loaded string; a property is written only if its
            // name is a key here, so a setting absent from the loaded string is never written,
            // even with saveAllParams.
            Dictionary<string, string> srcParams = new Dictionary<string, string>();;
            GetSrcParamDict(_prevCfgStr, srcParams);
            var isAlarmRecOffSetAndUploadChnParm = _prevCfgStr.Contains("AlarmRecOffset") && _prevCfgStr.Contains("AutoUploadChn");
            // With IsJt true the header becomes [JT1076RecordSet] instead of [RecordSet]; the name
            // passed to RemoveEmptyTag below is built the same way and must stay in step.
            var prev = "";
            if (IsJt) prev = "JT1076";
            cache.ToList().ForEach(kv =>
            {
                sb.AppendLine("[" + prev + kv.Key + "]");
                kv.Value.ForEach(p =>
                {
                    string propertyName = p.Name;
                    if (srcParams.ContainsKey(propertyName))
                    {
                        var newValueStr = GetObjectPropertyValue(this, p.Name);
                        // With saveAllParams, each baseline key is written with its current value,
                        // changed or not.
                        if (saveAllParams)
                        {
                            sb.Append(propertyName + " = " + newValueStr + ",");
                        }
                        else
                        {
                            // Otherwise a key is written only on change, except that the Chn and
                            // AlarmRecVidNum keys of Adas, Dsm and Bsd go as a pair. If AdasChn
                            // changed from "1" to "2" while AdasAlarmRecVidNum stayed, both keys
                            // are still written.
                            if (IsTargetProperty("Adas", propertyName) && IsAdasChanged(srcParams))
                            {
                                sb.Append(propertyName + " = " + newValueStr + ",");
                            }
                            else if (IsTargetProperty("Dsm", propertyName) && IsDsmChanged(srcParams))
                            {
                                sb.Append(propertyName + " = " + newValueStr + ",");
                            }
                            else if (IsTargetProperty("Bsd", propertyName) && IsBsdChanged(srcParams))
                            {
                                sb.Append(propertyName + " = " + newValueStr + ",");
                            }
                            else if (!srcParams[propertyName].Equals(newValueStr))
                            {
                                sb.Append(propertyName + " = " + newValueStr + ",");
                            }
                        }
                    }
                });
                // Drops the last character of the section, normally the comma after the last
                // entry: "[RecordSet]" + line break + "RecMode = 1,AutoCover = 0," ends as
                // "...AutoCover = 0" plus a line break. If nothing was written, it cuts the
                // header's line-break character instead.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("\r\n");
            });
            var resSb = sb.ToString();
            var paramBlockName = IsJt ? "JT1076RecordSet" : "RecordSet";
            // The empty-section case is handed to RemoveEmptyTag with the same prefixed name used
            // for the header; the Replace then drops any comma left just before a line break.
            resSb = RemoveEmptyTag(paramBlockName, resSb);
            resSb = resSb.Replace(",\r\n", "\r\n");

            return resSb;
        }


        /// <summary>
        /// True when the key contains param + "Chn" or param + "AlarmRecVidNum": for "Adas",
        /// AdasChn and AdasAlarmRecVidNum match, while DsmKey or VidEncryptChn match none of the
        /// three prefixes.
        /// </summary>
        private bool IsTargetProperty(string param, string key)
        {
            return key.Contains(param + "Chn") || key.Contains(param + "AlarmRecVidNum");
        }

        /// <summary>
        /// True if either Adas key differs from the baseline; a key missing from the baseline
        /// counts as unchanged.
        /// </summary>
        private bool IsAdasChanged(Dictionary<string, string> srcParams)
        {
            return (srcParams.ContainsKey("AdasChn") && !srcParams["AdasChn"].Equals(AdasChn))
                   || (srcParams.ContainsKey("AdasAlarmRecVidNum") && !srcParams["AdasAlarmRecVidNum"].Equals(AdasAlarmRecVidNum));
        }

        /// <summary>
        /// Same rule as IsAdasChanged, applied to DsmChn and DsmAlarmRecVidNum.
        /// </summary>
        private bool IsDsmChanged(Dictionary<string, string> srcParams)
        {
            return (srcParams.ContainsKey("DsmChn") && !srcParams["DsmChn"].Equals(DsmChn))
                   || (srcParams.ContainsKey("DsmAlarmRecVidNum") && !srcParams["DsmAlarmRecVidNum"].Equals(DsmAlarmRecVidNum));

        }

        /// <summary>
        /// Same rule as IsAdasChanged, applied to BsdChn and BsdAlarmRecVidNum.
        /// </summary>
        private bool IsBsdChanged(Dictionary<string, string> srcParams)
        {
            return (srcParams.ContainsKey("BsdChn") && !srcParams["BsdChn"].Equals(BsdChn))
                   || (srcParams.ContainsKey("BsdAlarmRecVidNum") && !srcParams["BsdAlarmRecVidNum"].Equals(BsdAlarmRecVidNum));

        }

    }
}
