/*
 * Backs a parameter page for video OD alarm settings. The constructor creates the model and three
 * option lists for alarm type, enable state and sensitivity, each mapping a localized name to a
 * string code. Loading, saving and change detection all pass straight to the model.
 */
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class VideoOdAlarmSetViewModel:ParamBaseViewModel
    {
        /// <summary>
        /// Has a public setter, so it can be replaced from outside. With null, LoadParams loads
        /// nothing and SaveParams returns null because both use ?.
        /// </summary>
        public VideoOdAlarmSetModel CurrentData
        {
            get;set;
        }

        public List<NewClientWpf.Model.KeyValueModel> AlarmTypeDataSource { get; set; }

        public List<NewClientWpf.Model.KeyValueModel> SensitivityDataSource { get; set; }

        public List<NewClientWpf.Model.KeyValueModel> EnableDataSource { get; set; }

        public VideoOdAlarmSetViewModel()
        {
            CurrentData = new VideoOdAlarmSetModel();
            InitDataSource();
        }

        /// <summary>
        /// The codes start at 0 in each list: alarm type 0 or 1, enable 0 off and 1 on, and
        /// sensitivity from 0 high to 2 low. So a larger sensitivity code means lower sensitivity.
        /// </summary>
        private void InitDataSource()
        {
            AlarmTypeDataSource = new List<NewClientWpf.Model.KeyValueModel>()
            {
                new NewClientWpf.Model.KeyValueModel{Name=ResourceHelper.FindKey("AlarmAlarmType"), Value="0"},
                new NewClientWpf.Model.KeyValueModel{Name=ResourceHelper.FindKey("EventAlarmType"), Value="1"},
            };

            EnableDataSource = new List<NewClientWpf.Model.KeyValueModel>()
            {
                new NewClientWpf.Model.KeyValueModel{Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new NewClientWpf.Model.KeyValueModel{Name = ResourceHelper.FindKey("Enable"), Value = "1"},
            };

            SensitivityDataSource = new List<NewClientWpf.Model.KeyValueModel>()
            {
                new NewClientWpf.Model.KeyValueModel{Name=ResourceHelper.FindKey("SensivitityHigh"), Value="0"},
                new NewClientWpf.Model.KeyValueModel{Name=ResourceHelper.FindKey("SensivitityMiddle"), Value="1"},
                new NewClientWpf.Model.KeyValueModel{Name=ResourceHelper.FindKey("SensivitityLow"), Value="2"},
            };
        }


        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }


        /// <summary>
        /// saveAllParams is passed to the model unchanged, and the result is the string
        /// FormatParams builds, or null when CurrentData is null.
        /// </summary>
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
