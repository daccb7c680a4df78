/*
 * Backs the speed alarm settings page. It supplies fixed option lists for speed source, unit,
 * switch, alarm type, report percentage and turn alarm. LoadParams sets two visibility flags from
 * whether the configuration string contains certain keys, then passes the string to
 * SpeedAlarmModel. Saving and change detection are left entirely to that model.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// 车速报警设置
    /// </summary>
    public class SpeedAlarmViewModel : ParamBaseViewModel
    {
        public SpeedAlarmViewModel()
        {
            CurrentData = new SpeedAlarmModel();
            InitDataSource();
        }

        public List<KeyValueModel> SpeedSource { get; private set; }

        public List<KeyValueModel> SpeedUnitSource { get; private set; }

        /// <summary>
        /// 开关
        /// </summary>
        public List<KeyValueModel> SwitchDataSource { get; private set; }

        /// <summary>
        /// 报警类型
        /// </summary>
        public List<KeyValueModel> AlarmTypeDataSource { get; private set; }

        /// <summary>
        /// 速度上报百分比
        /// </summary>
        public List<KeyValueModel> SpeedPercentDataSource { get; private set; }

        /// <summary>
        /// 转弯告警开关
        /// </summary>
        public List<KeyValueModel> TurnAlarmEnableDataSource { get; private set; }

        /// <summary>
        /// 转弯超速是否产生告警
        /// </summary>
        public List<KeyValueModel> TurnAlarmEventDataSource { get; private set; }

        public SpeedAlarmModel CurrentData { get; }

        private bool _showOpenCarSpeed;
        /// <summary>
        /// 是否展示时速高于    单位 km/h
        /// </summary>
        public bool ShowOpenCarSpeed
        {
            get { return _showOpenCarSpeed; }
            set { Set(() => ShowOpenCarSpeed, ref _showOpenCarSpeed, value); }
        }

        private bool _showTurnAlarm;
        /// <summary>
        /// 是否展示开启转弯超速报警
        /// </summary>
        public bool ShowTurnAlarm
        {
            get { return _showTurnAlarm; }
            set { Set(() => ShowTurnAlarm, ref _showTurnAlarm, value); }
        }

        private void InitDataSource()
        {
            // The three source labels are literal text and are not looked up in the resources.
            SpeedSource = new List<KeyValueModel>() {
                new KeyValueModel(){Name = "GPS", Value = "0"},
                new KeyValueModel(){Name = "Vehicle",Value = "1"},
                new KeyValueModel(){Name = "OBD",Value = "2"},
            };

            SpeedUnitSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("KmUnit"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("MileUnit"),Value = "1"}
            };

            SwitchDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"),Value = "1"}
            };
            AlarmTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("AlarmAlarmType"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("EventAlarmType"),Value = "1"}
            };
            SpeedPercentDataSource = new List<KeyValueModel>();

            TurnAlarmEnableDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("TurningNotEnable"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("TurningEnable"),Value = "1"}
            };

            // Here the alarm option carries value "1" and the event option "0", the reverse of
            // AlarmTypeDataSource.
            TurnAlarmEventDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("TurningAlarm"),Value = "1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("TurningEvent"),Value = "0"}
            };

            // The inclusive bound gives 11 entries, "0 %" to "10 %", with values "0" to "10".
            for (int i = 0; i <= 10; i++)
            {
                SpeedPercentDataSource.Add(new KeyValueModel()
                {
                    Name = $"{i} %",
                    Value = i.ToString()
                });
            }
        }

        public override void LoadParams(string cfgStr)
        {
            // For a null or empty string both flags keep their previous values, while the model is
            // still asked to load.
            if (!string.IsNullOrEmpty(cfgStr))
            {
                // The flags only test whether the key name occurs in the string, not its value.
                ShowOpenCarSpeed = cfgStr.Contains("m_OpenCarSpeed");
                ShowTurnAlarm = cfgStr.Contains("TurnCornerOpen");
            }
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
    }
}
