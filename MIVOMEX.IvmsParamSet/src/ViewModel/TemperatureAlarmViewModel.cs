/*
 * Backs a temperature alarm settings page. It offers unit and enable/disable lists and holds a
 * TemperatureSetModel that parses and formats the config text. Before saving,
 * CheckParamsValidation walks every sensor. For any sensor that has both high and low alarms
 * enabled, it requires the low threshold to be strictly below the high one, and it sets ErrorMsg
 * for the first sensor that fails.
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using System.Collections.Generic;
using System.Linq;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class TemperatureAlarmViewModel : ParamBaseViewModel
    {
        public TemperatureAlarmViewModel()
        {
            // The selection index starts at the first entry.
            CurrentSelect = 0;
            CurrentData = new TemperatureSetModel();
            InitDataSource();
        }
        private int _currentSelect;
        public int CurrentSelect
        {
            get { return _currentSelect; }
            set
            {
                Set(() => this.CurrentSelect, ref _currentSelect, value);
                
            }
        }
        /// <summary>
        /// 是否JT808温度参数设置
        /// </summary>
        public bool IsJtDev { get; set; }
        public List<KeyValueModel> UnitSource { get; private set; }
        public List<KeyValueModel> SwitchDataSource { get; private set; }
        public List<KeyValueModel> AlarmTypeDataSource { get; private set; }
        public TemperatureSetModel CurrentData { get; set; }
        
        private void InitDataSource()
        {
            // Value "0" stands for Celsius and "1" for Fahrenheit. This is the string stored in
            // the bound model field.
            UnitSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = "℃",Value = "0"},
                new KeyValueModel(){Name = "℉",Value = "1"},
            };
            SwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"),Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"),Value = "1"},
            };
        }

        public override void LoadParams(string cfgStr)
        {
            // CurrentData has a public setter and can be replaced with null, so it is recreated
            // here before parsing.
            if (CurrentData == null)
            {
                CurrentData = new TemperatureSetModel();
            }
            CurrentData?.LoadParams(cfgStr);
        }

        public override bool CheckParamsValidation()
        {
            var result = true;

            for (int i = 0; i < CurrentData.TempSensors.Count; i++)
            {
                // Alarm items are matched by comparing Alias with localized text. The check
                // therefore only finds items whose Alias was built from the same resource strings.
                var high = this.CurrentData.TempSensors[i].AlarmItems.FirstOrDefault(a => a.Alias == ResourceHelper.FindKey("HighTemperature"));
                var low = this.CurrentData.TempSensors[i].AlarmItems.FirstOrDefault(a => a.Alias == ResourceHelper.FindKey("LowTemperature"));
                // The rule applies only when both items exist and both are switched on with "1".
                // Otherwise the sensor passes.
                if (high != null && low != null && high.Alarm == "1" && low.Alarm == "1")
                {
                    var highValue = high.AlarmValue.ToInt();
                    var lowValue = low.AlarmValue.ToInt();
                    // Equal values also fail. For example, low 30 and high 30 is rejected, while
                    // low 29 and high 30 passes.
                    if (lowValue >= highValue)
                    {
                        // The message names the failing sensor. The break stops the loop, so only
                        // the first invalid sensor is reported.
                        ErrorMsg = this.CurrentData.TempSensors[i].SensorName + ":" + ResourceHelper.FindKey("TempValueInvalidAlert");
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // saveToMulti is ignored when formatting.
            return CurrentData?.FormatParams(saveAllParams, false);
        }
        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }

    }
}
