/*
 * Backs the sensor alarm settings page. It builds fixed option lists for the view's selectors.
 * LoadParams takes the raw configuration string, works out the channel count for the linkage
 * selector, and hands the string to SensorAlarmSetModel for parsing. It then sets visibility flags
 * by checking which keys the string contains. SaveParams and IsDataChanged defer to that same
 * model. IsJtDev and AlarmLinkChNum must be set before LoadParams is called, because they decide
 * the start-record values and the channel count.
 */
using CommonServiceLocator;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// 传感器报警设置
    /// </summary>
    public class SensorAlarmViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// Resolved once in the constructor and used only to publish a client log entry when
        /// loading parameters fails.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        public SensorAlarmViewModel()
        {
            // The model is created before anything else so that LoadParams, SaveParams and
            // IsDataChanged always have an instance to work on.
            CurrentData = new SensorAlarmSetModel();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitDataSource();
        }

        public List<KeyValueModel> EnableDataSource { get; set; }

        /// <summary>
        /// Rebuilt on every ReadChannelInfo call: a "None" entry with value 0, then one entry per
        /// channel numbered from 1.
        /// </summary>
        public List<KeyValueModel> LinkageOfChNumDataSource { get; set; }

        public List<KeyValueModel> ControlSetDataSource { get; set; }

        /// <summary>
        /// Built lazily on the first LoadParams call, not in InitDataSource, because its values
        /// depend on IsJtDev.
        /// </summary>
        public ObservableCollection<KeyValueModel> StartRecDataSource { get; set; }

        public List<KeyValueModel> IsRpCenterDataSource { get; set; }

        public List<KeyValueModel> SnapSwitchDataSource { get; set; }

        public List<KeyValueModel> OutputTimeDataSource { get; set; }

        public List<KeyValueModel> SnapAlarm0DataSource { get; set; }

        public List<KeyValueModel> TalkTriggerDataSource { get; set; }

        public SensorAlarmSetModel CurrentData { get; }

        /// <summary>
        /// 是否JT设备
        /// </summary>
        public bool IsJtDev { get; set; }

        private bool _isMinister;
        /// <summary>
        /// Set from whether the config contains SnapSwitch.
        /// </summary>
        public bool IsMinister
        {
            get { return _isMinister; }
            set { Set(() => IsMinister, ref _isMinister, value); }
        }

        private bool _showTalkTrigger;
        /// <summary>
        /// 是否显示对讲触发
        /// </summary>
        public bool ShowTalkTrigger
        {
            get { return _showTalkTrigger; }
            set { Set(() => ShowTalkTrigger, ref _showTalkTrigger, value); }
        }

        private bool _showAudibleAlarm;
        /// <summary>
        /// 是否显示声光报警
        /// </summary>
        public bool ShowAudibleAlarm
        {
            get { return _showAudibleAlarm; }
            set { Set(() => ShowAudibleAlarm, ref _showAudibleAlarm, value); }
        }

        private bool _showVoDelayTime;
        /// <summary>
        /// 是否显示振动延时时间
        /// </summary>
        public bool ShowVoDelayTime
        {
            get { return _showVoDelayTime; }
            set { Set(() => ShowVoDelayTime, ref _showVoDelayTime, value); }
        }

        private bool _hasAlarmCount;
        /// <summary>
        /// 是否显示震动报警次数
        /// </summary>
        public bool HasAlarmCount
        {
            get { return _hasAlarmCount; }
            set { Set(() => HasAlarmCount, ref _hasAlarmCount, value); }
        }

        /// <summary>
        /// When greater than zero, it replaces whatever channel count is read from the
        /// configuration string.
        /// </summary>
        public int AlarmLinkChNum { get; set; }
        
        private void InitDataSource()
        {
            EnableDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"),Value = "1"}
            };
            ControlSetDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("LowControl"), Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("HighControl"), Value = "1"}
            };

            IsRpCenterDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel() {Name = ResourceHelper.FindKey("Upload"), Value = "0"},
                new KeyValueModel() {Name = ResourceHelper.FindKey("NonUpload"), Value = "1"}
            };
            SnapSwitchDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("NonStart"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Start"),Value = "1"}
            };
            string second = ResourceHelper.FindKey("Second");
            // Each label is the number followed by the localized "Second" text, so with the
            // English resource this gives "10Second" to "60Second" with values "10" to "60".
            OutputTimeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){ Name = "10" + second,Value="10"},
                new KeyValueModel(){ Name = "20" + second,Value="20"},
                new KeyValueModel(){ Name = "30" + second,Value="30"},
                new KeyValueModel(){ Name = "40" + second,Value="40"},
                new KeyValueModel(){ Name = "50" + second,Value="50"},
                new KeyValueModel(){ Name = "60" + second,Value="60"}
            };
            SnapAlarm0DataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("NonStart"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Start"),Value = "1"}
            };
            TalkTriggerDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"),Value = "1"}
            };
        }

        public override void LoadParams(string cfgStr)
        {
            // The JT flag and the alarm-count flag are pushed to the model before its LoadParams
            // runs inside the try block below.
            CurrentData.IsJtDev = IsJtDev;
            HasAlarmCount = cfgStr.Contains("maxAlarmCount");
            CurrentData.HasAlarmCount = HasAlarmCount;

            // Only the first load creates the list, so the IsJtDev value at that moment fixes
            // which of the two layouts is used for the life of this view model.
            if (StartRecDataSource == null)
            {
                if (IsJtDev)
                {
                    // For JT devices the two labels swap values: the alarm type is "1" and the
                    // event type is "0", the reverse of the other branch.
                    StartRecDataSource = new ObservableCollection<KeyValueModel>()
                    {
                        new KeyValueModel(){Name = ResourceHelper.FindKey(("AlarmAlarmType")),Value = "1"},
                        new KeyValueModel(){Name = ResourceHelper.FindKey(("EventAlarmType")),Value = "0"},
                    };
                }
                else
                {
                    StartRecDataSource = new ObservableCollection<KeyValueModel>()
                    {
                        new KeyValueModel(){Name = ResourceHelper.FindKey(("AlarmAlarmType")),Value = "0"},
                        new KeyValueModel(){Name = ResourceHelper.FindKey(("EventAlarmType")),Value = "1"},
                    };
                }
            }
            try
            {
                // The channel list is rebuilt before the model parses the string. The display
                // flags are set after it.
                ReadChannelInfo(cfgStr);
                CurrentData?.LoadParams(cfgStr);
                // Each flag only checks whether the key text appears anywhere in the string. Its
                // value is not examined.
                IsMinister = cfgStr.Contains("SnapSwitch");
                ShowTalkTrigger = cfgStr.Contains("TalkTriger");
                ShowAudibleAlarm = cfgStr.Contains("AudibleAlarm");
                ShowVoDelayTime = cfgStr.Contains("VoDelayTime");
            }
            catch (Exception ex)
            {
                _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
                {
                    Content = "load sensor alarm params failed.",
                    ExceptionInfo = ex
                });
            }
        }

        /// <summary>
        /// 获取通道数量，默认显示四路
        /// </summary>
        /// <param name="cfgStr"></param>
        private void ReadChannelInfo(string cfgStr)
        {
            // Four channels is the default when the string has no "ChNum" key or parsing fails
            // before the value is read.
            int chNum = 4;
            if (cfgStr.Contains("ChNum"))
            {
                try
                {
                    // Only the text before the first '[' is searched for key=value pairs.
                    int chCfgIndex = cfgStr.IndexOf("[", System.StringComparison.Ordinal);
                    if (chCfgIndex < 0)
                    {
                        // Returns without rebuilding LinkageOfChNumDataSource, so any list from an
                        // earlier load stays in place.
                        return;
                    }
                    // The substring stops one character before '['. For "ChNum=8,X=1,[...]" the
                    // '[' is at index 12, Substring(0, 11) gives "ChNum=8,X=1", and the split
                    // gives "ChNum=8" and "X=1", so chNum becomes 8. If '[' is at index 0, the
                    // length is -1 and the exception is swallowed by the catch below.
                    var chNums = cfgStr.Substring(0, chCfgIndex - 1).Split(',').ToList();
                    if (!chNums.Any())
                    {
                        return;
                    }
                    chNums.ForEach(s =>
                    {
                        var paramSet = s.Split('=');
                        if (paramSet.Length == 2)
                        {
                            if (paramSet[0].Trim() == "ChNum")
                            {
                                // On a failed parse TryParse sets chNum to 0, which leaves the
                                // list with only the "None" entry.
                                int.TryParse(paramSet[1].ToString(), out chNum);
                            }
                        }
                    });
                }
                catch (Exception)
                {
                }
            }

            // Because this check runs after parsing, a positive AlarmLinkChNum wins even when the
            // string has its own ChNum value.
            if (AlarmLinkChNum > 0)
            {
                chNum = AlarmLinkChNum;
            }

            string chStr = ResourceHelper.FindKey("ChannelDec");
            LinkageOfChNumDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("None"),Value = "0"
                }
            };
            // Produces chNum entries after "None". For chNum 4 the values are "0" to "4".
            for (int i = 1; i <= chNum; i++)
            {
                KeyValueModel keyValue = new KeyValueModel { Name = string.Format("{0}{1}", chStr, i), Value = i.ToString() };
                LinkageOfChNumDataSource.Add(keyValue);
            }
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
