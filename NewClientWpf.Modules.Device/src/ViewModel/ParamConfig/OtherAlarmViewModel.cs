/*
 * Drives the "other alarm" settings page, with on/off and upload lists, visibility flags for
 * optional alarm groups, and a check on night driving times. LoadParams reads either an XML node
 * tree or a plain config string, as IsXmlParams selects. It sets the Show flags from which
 * attributes or keys exist, then loads OtherAlarmModel from the same source. CheckParamsValidation
 * runs ahead of saving; on failure it fills ErrorMsg and publishes a ShowTipEvent through the
 * Prism event aggregator obtained from the service locator at construction.
 */
using System.Collections.Generic;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class OtherAlarmViewModel : ParamBaseViewModel
    {
        private IEventAggregator _eventAggregator;
        private bool _showNightAlarm;
        private bool _showJtAlarm;
        private bool _showUpsAlarmEnable;
        private bool _showAiAlarm;

        public List<KeyValueModel> SwitchDataSource { get; set; }

        public OtherAlarmViewModel()
        {
            CurrentData = new OtherAlarmModel();
            // Resolved once here, so the service locator must already be configured when the view
            // model is created.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitDataSource();
        }

        public OtherAlarmModel CurrentData { get; }
        public List<KeyValueModel> UpsAlarmEnableDataSource { get; private set; }
        public List<KeyValueModel> SoundLightAlarmModeDataSource { get; private set; }

        public bool ShowNightAlarm
        {
            get => _showNightAlarm;
            set => Set(() => ShowNightAlarm, ref _showNightAlarm, value);
        }

        public bool ShowJtAlarm
        {
            get => _showJtAlarm;
            set => Set(() => ShowJtAlarm, ref _showJtAlarm, value);
        }
        
        public bool ShowUpsAlarmEnable
        {
            get => _showUpsAlarmEnable;
            set => Set(() => ShowUpsAlarmEnable, ref _showUpsAlarmEnable, value);
        }
        
        public bool ShowAiAlarm
        {
            get => _showAiAlarm;
            set => Set(() => ShowAiAlarm, ref _showAiAlarm, value);
        }

        private void InitDataSource()
        {
            SwitchDataSource = new List<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("Disable"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("Enable"), Value = "1" }
            };
            UpsAlarmEnableDataSource = new List<KeyValueModel>()
            {
                new() { Name = ResourceHelper.FindKey("NonUpload"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("Upload"), Value = "1" },
            };
            SoundLightAlarmModeDataSource = new List<KeyValueModel>()
            {
                new() { Name = ResourceHelper.FindKey("AiAlarmSoundLightAlarmMode1"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("AiAlarmSoundLightAlarmMode2"), Value = "1" },
                new() { Name = ResourceHelper.FindKey("AiAlarmSoundLightAlarmMode3"), Value = "2" },
            };
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        #region ParamBaseViewModel重载

        public override bool CheckParamsValidation()
        {
            // Cleared first so a passing check never leaves an old message behind.
            ErrorMsg = string.Empty;
            // Unchanged data skips the check entirely, so a failing pair loaded from the device is
            // accepted until the user edits something.
            if (CurrentData == null || !CurrentData.IsDataChanged()) return true;
            // Fails only when both values are integers and drive time is strictly less than rest
            // time: "120" and "240" fail, "240" and "240" pass, and an empty or non-numeric value
            // skips the check.
            if (int.TryParse(CurrentData.NContDriveTime, out var t1) &&
                int.TryParse(CurrentData.NMiniRestTime, out var t2) && t1 < t2)
            {
                ErrorMsg = ResourceHelper.FindKey("NightMiniRestTimeTooLarge");
                ShowTip(ErrorMsg);
                return false;
            }

            return true;
        }

        public override void LoadParams(string cfgStr)
        {
            if (IsXmlParams)
            {
                // The path is resolved relative to XmlDoc; when the node or its attributes are
                // missing, the three flags keep their previous values.
                var node = XmlDoc.SelectSingleNode("OtherAlarmSet");
                if (node?.Attributes != null)
                {
                    ShowJtAlarm = node.Attributes["OverTimeStoped"].IsNotNull();
                    ShowAiAlarm = node.Attributes["soundLightAlmMode"].IsNotNull();
                    ShowUpsAlarmEnable = node.Attributes["UpsAlarmEnable"].IsNotNull();
                }

                var nightNode = XmlDoc.SelectSingleNode("BB_CONF/BB_PARAM_NIGHT_SPEED_ST");
                // The attribute indexer returns null when the attribute is absent, so the flag is
                // true only if Switch exists.
                if (nightNode?.Attributes != null) ShowNightAlarm = nightNode?.Attributes["Switch"] != null;
                CurrentData?.LoadParams(XmlDoc);
                return;
            }

            // Text mode tests different key names from the XML attributes, and Contains is
            // case-sensitive, so "SoundLightAlmMode" here would not match the XML spelling
            // "soundLightAlmMode".
            ShowJtAlarm = cfgStr.Contains("JT_ParkTimeOut");
            ShowNightAlarm = cfgStr.Contains("NSpeedLmtSwitch");
            ShowUpsAlarmEnable = cfgStr.Contains("UpsAlarmEnable");
            ShowAiAlarm = cfgStr.Contains("SoundLightAlmMode");
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }

        #endregion
    }
}
