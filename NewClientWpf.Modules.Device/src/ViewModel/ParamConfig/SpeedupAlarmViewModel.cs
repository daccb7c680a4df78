/*
 * Backs the rapid-acceleration alarm settings page. It supplies the G-sensor source and on/off
 * option lists. LoadParams shows the G-sensor source selector only when the configuration string
 * contains "GSensorType", then lets SpeedupAlarmModel parse the string. Saving and change
 * detection are handled by that model.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// 急加速报警设置
    /// </summary>
    public class SpeedupAlarmViewModel : ParamBaseViewModel
    {
        public SpeedupAlarmViewModel()
        {
            CurrentData = new SpeedupAlarmModel();
            InitDataSource();
        }

        /// <summary>
        /// GSensor来源
        /// </summary>
        public List<KeyValueModel> GSensorSource { get; private set; }

        /// <summary>
        /// 开关
        /// </summary>
        public List<KeyValueModel> SwitchDataSource { get; private set; }

        /// <summary>
        /// 报警类型
        /// </summary>
        public List<KeyValueModel> AlarmTypeDataSource { get; private set; }

        public SpeedupAlarmModel CurrentData { get; }

        private bool _showGsensorType;
        /// <summary>
        /// 是否显示G-sensor来源
        /// </summary>
        public bool ShowGsensorType
        {
            get { return _showGsensorType; }
            set { Set(() => ShowGsensorType, ref _showGsensorType, value); }
        }

        private void InitDataSource()
        {
            // "Internal" maps to "0" and "External" to "1".
            GSensorSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Internal"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("External"),Value = "1"},
            };

            SwitchDataSource = new List<KeyValueModel>
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"),Value = "1"}
            };
        }

        public override void LoadParams(string cfgStr)
        {
            // The flag is set before the model parses, and it is based only on the key's presence
            // in the string.
            ShowGsensorType = cfgStr.Contains("GSensorType");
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
