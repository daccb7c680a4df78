/*
 * Backs the alarm settings page. It resolves the event aggregator and AppDataContext from the
 * service locator, keeps a speed-unit label in step with SpeedUnitChangedEvent, and wraps an
 * OtherAlarmModel that parses and formats the actual values. Each LoadParams call rebuilds the
 * option lists, turns on each Show flag whose marker appears in the configuration text, loads the
 * model, and picks the alarm-second range from the parameter version. CheckParamsValidation
 * enforces the JT speed ordering and the night rest-time rule and reports a failure through
 * ErrorMsg, while ParamBaseViewModel, declared here too, supplies defaults the page view models
 * override.
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Events;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.ParamSet.Utilities;
using Prism.Events;
using System.Collections.Generic;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class OtherAlarmViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// Resolved once in the constructor and used only to subscribe to speed-unit changes.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Supplies IoNum for the IO option lists and OtherSetParamVer for the alarm-second range;
        /// both are read during LoadParams, not in the constructor.
        /// </summary>
        private readonly AppDataContext _appDataContext;
        #region 字段区
        private bool _showAiAlarm;
        private bool _showJtAlarm;
        private bool _showNightAlarm;
        private bool _showUpsAlarmEnable;

        private bool _showAdasAlarmAudio;
        private bool _showDsmAlarmAudio;
        private bool _showBsdAlarmAudio;
        private bool _showAiStartTime;
        private bool _showSoudLightVolume;
        private bool _showMaxCarSpeedLimit;
        /// <summary>
        /// Range label shown next to the alarm-time input, either "(2~30s)" or "(5~30s)" depending
        /// on the parameter version.
        /// </summary>
        private string _SecRangeDec;
        /// <summary>
        /// Lower bound in seconds for the alarm-time input; it starts at 5, and each LoadParams
        /// sets it to 2 or 5.
        /// </summary>
        private int _AlarmMinSec;
        private bool _showAlarmIoOutTime;

        private bool _ShowLanagueSet;

        private bool _showAdasAlarmIoOutEnable;
        private bool _showDsmAlarmIoOutEnable;
        private bool _showBsdAlarmIoOutEnable;
        private bool _showVehicleStartAudio;

        private bool _showTempCalibration;
        private bool _showWiperIo;
        private bool _showParkingIo;
        private bool _showSpeedThreshold;
        /// <summary>
        /// Speed unit taken from SpeedUnitChangedEvent and 0 until the first event arrives;
        /// _speedUnitDesc holds its text from CommonHelper.GetSpeedUnit.
        /// </summary>
        private int _speedUnit;
        private string _speedUnitDesc;
        #endregion 字段区

        public OtherAlarmViewModel()
        {
            CurrentData = new OtherAlarmModel();

            // Both services come from the global ServiceLocator, so the locator must be set up
            // before this view model is constructed or these calls fail.
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appDataContext = CommonServiceLocator.ServiceLocator.Current.GetInstance<AppDataContext>();

            // Starting at unit 0 gives the label text before any SpeedUnitChangedEvent is
            // published.
            SpeedUnit = 0;
            SpeedUnitDesc = CommonHelper.GetSpeedUnit(SpeedUnit);
            Subscribe();
            // Written to the field directly, bypassing Set, so no change notification is raised;
            // LoadParams later overwrites it through the property.
            _AlarmMinSec = 5;
        }

        /// <summary>
        /// This and the other option lists stay null until the first LoadParams, because
        /// InitDataSource runs there and not in the constructor. Each later load replaces them with
        /// new list instances.
        /// </summary>
        public List<KeyValueModel> SwitchDataSource { get; set; }

        public List<KeyValueModel> LanagueDataSource { get; set; }

        public List<KeyValueModel> TTSSwitchDataSource { get; set; }
        /// <summary>
        /// Created in the constructor and never reassigned, since the property has no setter.
        /// </summary>
        public OtherAlarmModel CurrentData { get; }
        public List<KeyValueModel> UpsAlarmEnableDataSource { get; private set; }

        public List<KeyValueModel> SoundLightAlarmModeDataSource { get; private set; }
        public List<KeyValueModel> AudioVolumeDataSource { get; private set; }
        public List<KeyValueModel> WiperIoDataSource { get; private set; }
        public List<KeyValueModel> ParkingIoDataSource { get; private set; }
        public string SecRangeDec
        {
            get { return _SecRangeDec; }
            set { Set(() => SecRangeDec, ref _SecRangeDec, value); }
        }
        public int AlarmMinSec
        {
            get { return _AlarmMinSec; }
            set { Set(() => AlarmMinSec, ref _AlarmMinSec, value); }
        }
        #region 属性区
        public bool ShowAlarmIoOutTime
        {
            get { return _showAlarmIoOutTime; }
            set { Set(() => ShowAlarmIoOutTime, ref _showAlarmIoOutTime, value); }
        }
        public bool ShowNightAlarm
        {
            get { return _showNightAlarm; }
            set { Set(() => ShowNightAlarm, ref _showNightAlarm, value); }
        }
        public bool ShowJtAlarm
        {
            get { return _showJtAlarm; }
            set { Set(() => ShowJtAlarm, ref _showJtAlarm, value); }
        }
        public bool ShowLanagueSet
        {
            get { return _ShowLanagueSet; }
            set { Set(() => ShowLanagueSet, ref _ShowLanagueSet, value); }
        }
        public bool ShowUpsAlarmEnable
        {
            get { return _showUpsAlarmEnable; }
            set { Set(() => ShowUpsAlarmEnable, ref _showUpsAlarmEnable, value); }
        }
        public bool ShowAiAlarm
        {
            get { return _showAiAlarm; }
            set { Set(() => ShowAiAlarm, ref _showAiAlarm, value); }
        }
        public bool ShowAdasAlarmAudio
        {
            get { return _showAdasAlarmAudio; }
            set { Set(() => ShowAdasAlarmAudio, ref _showAdasAlarmAudio, value); }
        }
        public bool ShowDsmAlarmAudio
        {
            get { return _showDsmAlarmAudio; }
            set { Set(() => ShowDsmAlarmAudio, ref _showDsmAlarmAudio, value); }
        }
        public bool ShowBsdAlarmAudio
        {
            get { return _showBsdAlarmAudio; }
            set { Set(() => ShowBsdAlarmAudio, ref _showBsdAlarmAudio, value); }
        }

        public bool ShowAiStartTime
        {
            get { return _showAiStartTime; }
            set { Set(() => ShowAiStartTime, ref _showAiStartTime, value); }
        }
        public bool ShowSoundLightVolume
        {
            get { return _showSoudLightVolume; }
            set { Set(() => ShowSoundLightVolume, ref _showSoudLightVolume, value); }
        }
        public bool ShowAdasAlarmIoOutEnable
        {
            get { return _showAdasAlarmIoOutEnable; }
            set { Set(() => ShowAdasAlarmIoOutEnable, ref _showAdasAlarmIoOutEnable, value); }
        }
        public bool ShowDsmAlarmIoOutEnable
        {
            get { return _showDsmAlarmIoOutEnable; }
            set { Set(() => ShowDsmAlarmIoOutEnable, ref _showDsmAlarmIoOutEnable, value); }
        }
        public bool ShowBsdAlarmIoOutEnable
        {
            get { return _showBsdAlarmIoOutEnable; }
            set { Set(() => ShowBsdAlarmIoOutEnable, ref _showBsdAlarmIoOutEnable, value); }
        }
        public bool ShowVehicleStartAudio
        {
            get { return _showVehicleStartAudio; }
            set { Set(() => ShowVehicleStartAudio, ref _showVehicleStartAudio, value); }
        }
        public bool ShowMaxCarSpeedLimit
        {
            get { return _showMaxCarSpeedLimit; }
            set { Set(() => ShowMaxCarSpeedLimit, ref _showMaxCarSpeedLimit, value); }
        }
        public bool ShowTempCalibration
        {
            get { return _showTempCalibration; }
            set { Set(() => ShowTempCalibration, ref _showTempCalibration, value); }
        }
        public bool ShowWiperIo
        {
            get { return _showWiperIo; }
            set { Set(() => ShowWiperIo, ref _showWiperIo, value); }
        }
        public bool ShowParkingIo
        {
            get { return _showParkingIo; }
            set { Set(() => ShowParkingIo, ref _showParkingIo, value); }
        }
        public bool ShowSpeedThreshold
        {
            get { return _showSpeedThreshold; }
            set { Set(() => ShowSpeedThreshold, ref _showSpeedThreshold, value); }
        }
        public int SpeedUnit
        {
            get { return _speedUnit; }
            set { Set(() => SpeedUnit, ref _speedUnit, value); }
        }
        public string SpeedUnitDesc
        {
            get { return _speedUnitDesc; }
            set { Set(() => SpeedUnitDesc, ref _speedUnitDesc, value); }
        }
        #endregion 属性区
        /// <summary>
        /// Builds each option list as a localized label paired with the string value written to the
        /// model. Because it runs on every LoadParams, IoNum is re-read on each load.
        /// </summary>
        private void InitDataSource()
        {
            LanagueDataSource = new List<KeyValueModel>()
            {
               new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangSpanish"),Value="0"},
               new KeyValueModel(){Name=ResourceHelper.FindKey("SysLangEn"),Value="1"}
            };
            SwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("Disable"),Value="0"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("Enable"),Value="1"}
            };
            // The values are reversed compared with SwitchDataSource: "Disable" maps to "1" and
            // "Enable" to "0".
            TTSSwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("Disable"),Value="1"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("Enable"),Value="0"},
            };
            UpsAlarmEnableDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("NonUpload"),Value="0"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("Upload"),Value="1"},

            };
            SoundLightAlarmModeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("AiAlarmSoundLightAlarmMode1"),Value="0"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("AiAlarmSoundLightAlarmMode2"),Value="1"},
                new KeyValueModel(){Name=ResourceHelper.FindKey("AiAlarmSoundLightAlarmMode3"),Value="2"},
            };
            AudioVolumeDataSource = new List<KeyValueModel>();
            // Eight volume levels, with labels and values "0" through "7".
            for (int i = 0; i < 8; i++)
            {
                AudioVolumeDataSource.Add(new KeyValueModel { Name = i.ToString(), Value = i.ToString() });
            }
            WiperIoDataSource = new List<KeyValueModel>();
            // One entry per IO from IoNum, labeled from 1 but valued from 0. With IoNum 4 the list
            // is IO1..IO4 with values "0".."3"; an IoNum of 0 or less leaves it empty.
            for (int i = 0; i <_appDataContext.IoNum; i++)
            {
                WiperIoDataSource.Add(new KeyValueModel { Name = string.Format("IO{0}", i+1), Value = i.ToString() });
            }
            ParkingIoDataSource = new List<KeyValueModel>();
            for (int i = 0; i < _appDataContext.IoNum; i++)
            {
                ParkingIoDataSource.Add(new KeyValueModel { Name = string.Format("IO{0}", i + 1), Value = i.ToString() });
            }
        }

        private void Subscribe()
        {
            // ThreadOption.UIThread makes Prism run the handler on the UI thread, so the bound
            // SpeedUnit and SpeedUnitDesc change there even if the event is published from another
            // thread.
            _eventAggregator.GetEvent<SpeedUnitChangedEvent>().Subscribe(spdUnit =>
            {
                SpeedUnit = spdUnit;
                SpeedUnitDesc = CommonHelper.GetSpeedUnit(spdUnit);
            }, ThreadOption.UIThread);
        }

        //保存前提条件校验
        public override bool CheckParamsValidation()
        {
            // ErrorMsg is cleared first so a message from an earlier failed check doesn't linger
            // after a passing one. With no model, or no change, validation passes without any
            // checks.
            ErrorMsg = string.Empty;
            if (null == CurrentData || !CurrentData.IsDataChanged())
            {
                return true;
            }
            // The JT checks run only when the JT fields are shown. If any of the three values
            // fails to parse as an int, the whole speed check is skipped.
            if (ShowJtAlarm)
            {
                if (int.TryParse(CurrentData.JT_MaxOverSpeed, out int highSpeed)
                    && int.TryParse(CurrentData.JT_OverSpeedDiff, out int medSpeed)
                    && int.TryParse(CurrentData.JT_LowSpeedLmt, out int normalSpeed))
                {
                    // When exactly one limit is 0 and the other two are positive, the two non-zero
                    // limits must still be strictly ordered. For example, normal 0, med 90, high
                    // 80 fails because 90 >= 80.
                    if (normalSpeed == 0 && medSpeed > 0 && highSpeed > 0)
                    {
                        if (medSpeed >= highSpeed)
                        {
                            ErrorMsg = ResourceHelper.FindKey("WarnHighSpeedConstraintNotSatisfied");
                            return false;
                        }
                    }
                    else if(medSpeed == 0 && normalSpeed >0 && highSpeed >0)
                    {
                        if (normalSpeed >= highSpeed)
                        {
                            ErrorMsg = ResourceHelper.FindKey("SpeedConstraintNotSatisfied");
                            return false;
                        }
                    }
                    else if( highSpeed == 0 && normalSpeed > 0 && medSpeed > 0)
                    {
                        if(normalSpeed >= medSpeed)
                        {
                            ErrorMsg = ResourceHelper.FindKey("WarnSpeedConstraintNotSatisfied");
                            return false;
                        }
                    }
                    else
                    {
                        // Reached when all three limits are non-zero, when two or more are 0, or
                        // when any is negative. Each pair is compared only when both sides are
                        // non-zero: high 120, med 80, normal 60 passes, high 80 with med 80 fails
                        // the first test, and med 60 with normal 60 fails the second.
                        if((highSpeed <= medSpeed && highSpeed != 0) && medSpeed != 0)
                        {
                            ErrorMsg = ResourceHelper.FindKey("WarnHighSpeedConstraintNotSatisfied");
                            return false;
                        }
                        else if(medSpeed <=normalSpeed && normalSpeed != 0 && medSpeed != 0)
                        {
                            ErrorMsg = ResourceHelper.FindKey("WarnSpeedConstraintNotSatisfied");
                            return false;
                        }
                    }
                }
            }
            if (ShowNightAlarm)
            {
                // Applies only when the night fields are shown and both values parse. The
                // continuous drive time must be at least the minimum rest time, so equal values
                // pass, while drive 120 with rest 180 fails.
                if (int.TryParse(CurrentData.NContDriveTime, out int time) && int.TryParse(CurrentData.NMiniRestTime, out int rest))
                {
                    if (time < rest)
                    {
                        ErrorMsg = ResourceHelper.FindKey("NightMiniRestTimeTooLarge");
                        return false;
                    }
                }
            }
            return true;
        }

        public override void LoadParams(string cfgStr)
        {
            // Rebuilding the option lists before setting the flags and loading the model means the
            // IO lists match the current AppDataContext on each load.
            InitDataSource();
            // Each flag is on when its marker appears anywhere in cfgStr as an ordinal,
            // case-sensitive substring. A null cfgStr throws at this first Contains.
            ShowJtAlarm = cfgStr.Contains("JT_ParkTimeOut");
            ShowNightAlarm = cfgStr.Contains("NSpeedLmtSwitch");
            ShowUpsAlarmEnable = cfgStr.Contains("UpsAlarmEnable");
            ShowAiAlarm = cfgStr.Contains("SoundLightAlmMode");
            ShowAlarmIoOutTime= cfgStr.Contains("AlarmIoOutTime");
            ShowSoundLightVolume = cfgStr.Contains("SoundLightAlmVolume");
            ShowAdasAlarmAudio = cfgStr.Contains("AdasAlarmAudio");
            ShowDsmAlarmAudio = cfgStr.Contains("DsmAlarmAudio");
            ShowBsdAlarmAudio = cfgStr.Contains("BsdAlarmAudio");
            ShowAdasAlarmIoOutEnable = cfgStr.Contains("AdasAlarmIoOutEn");
            ShowDsmAlarmIoOutEnable = cfgStr.Contains("DsmAlarmIoOutEn");
            ShowBsdAlarmIoOutEnable = cfgStr.Contains("BsdAlarmIoOutEn");
            ShowVehicleStartAudio = cfgStr.Contains("SoundLightVehicleStartEn");
            ShowMaxCarSpeedLimit = cfgStr.Contains("JT_MaxCarSpeedLimit");
            ShowWiperIo = cfgStr.Contains("rainyIoSwitch");
            ShowParkingIo = cfgStr.Contains("parkingIoSwitch");
            ShowSpeedThreshold = cfgStr.Contains("thresholdSwitch");
            ShowAiStartTime = cfgStr.Contains("AiStartTime");
            ShowTempCalibration = cfgStr.Contains("TempCalibration");
            ShowLanagueSet = cfgStr.Contains("AiVoiceSelection");
            // The model loads after the flags are set; the null-conditional skips loading when
            // there is no model.
            CurrentData?.LoadParams(cfgStr);
            // Parameter version 1 allows a 2-second minimum, and any other value, including 0,
            // uses 5 seconds. The upper bound in the label is 30 in both cases.
            if (_appDataContext.OtherSetParamVer == 1)
            {
                AlarmMinSec = 2;
                SecRangeDec = "(2~30s)";
            }
            else
            {
                AlarmMinSec = 5;
                SecRangeDec = "(5~30s)";
            }
        }

        /// <summary>
        /// Returns null rather than an empty string when there is no model; saveToMulti is ignored.
        /// </summary>
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            //saveAllParams 强制保存所有数据
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }


    /// <summary>
    /// Base for the parameter page view models. Its defaults report no change, ignore loaded text,
    /// save an empty string and always validate, so a subclass overriding only some members still
    /// acts as an unchanged, valid page. ErrorMsg carries the message from a failed
    /// CheckParamsValidation.
    /// </summary>
    public class ParamBaseViewModel : MIVOMEX.Framework.Model.ObservableBase, IDataChanged
    {
        string _errorMsg;

        public string BlockName { get; set; }
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { Set(() => ErrorMsg, ref _errorMsg, value); }
        }
        public virtual bool IsDataChanged() { return false; }

        public virtual void LoadParams(string cfgStr) {  }

        public virtual string SaveParams(bool saveToMulti = false, bool saveAllParams = false) { return string.Empty; }

        public virtual bool CheckParamsValidation() { return true; }
    }
}
