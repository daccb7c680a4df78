/*
 * Backs a temperature alarm settings page around a TemperatureSetModel, which does the parsing,
 * formatting and change tracking. It provides unit and on/off choice lists and a CurrentSelect
 * index, which starts at 0.
 */
using System.Collections.Generic;
using Prism.Commands;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using Newtonsoft.Json.Linq;
using NewClientWpf.DTO;
using NewClientWpf.Service;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class TemperatureAlarmViewModel : ParamBaseViewModel
    {
        private int _currentSelect;
        public TemperatureAlarmViewModel()
        {
            CurrentSelect = 0;
            CurrentData = new TemperatureSetModel();
            InitDataSource();
        }

        public int CurrentSelect
        {
            get
            {
                return _currentSelect;
            }

            set
            {
                Set(() => CurrentSelect, ref _currentSelect, value);
            }
        }
        
        public bool IsJtDev { get; set; }
        public List<KeyValueModel> UnitSource { get; private set; }
        public List<KeyValueModel> SwitchDataSource { get; private set; }
        public List<KeyValueModel> AlarmTypeDataSource { get; private set; }

        /// <summary>
        /// Public setter, so other code can replace the model or set it to null; LoadParams
        /// recreates it when null, SaveParams then returns null, and IsDataChanged would throw.
        /// </summary>
        public TemperatureSetModel CurrentData { get; set; }

        private void InitDataSource()
        {
            // Unit codes: "0" is Celsius and "1" is Fahrenheit.
            UnitSource = new List<KeyValueModel>()
            {
                new KeyValueModel {Name = "℃",Value = "0"},
                new KeyValueModel {Name = "℉",Value = "1"},
            };
            // On/off codes: "0" shows the Disable resource text and "1" shows Enable.
            SwitchDataSource = new List<KeyValueModel>()
            {
               new KeyValueModel {Name =ResourceHelper.FindKey("Disable"),Value = "0"},
               new KeyValueModel {Name = ResourceHelper.FindKey("Enable"),Value = "1"},
            };
        }

        public override void LoadParams(string cfgStr)
        {
            if (CurrentData == null)
            {
                // A fresh model is created only when none is set, so a model assigned from outside
                // is loaded in place and kept.
                CurrentData = new TemperatureSetModel();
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
