/*
 * Backs an alarm-info upload settings page by wrapping a SuBiaoAlarmInfoUploadModel, whose
 * LoadParams, FormatParams and IsDataChanged do all parsing, formatting and change tracking, and
 * by offering a two-choice list for its switch.
 */
using System.Collections.Generic;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class SuBiaoAlarmInfoUploadSetViewModel : ParamBaseViewModel
    {
        public SuBiaoAlarmInfoUploadModel CurrentData { get; private set; }
        /// <summary>
        /// Choices for upload switches: "1" is shown under the Upload resource text and "0" under
        /// NonUpload, so bound fields are expected to hold those string codes.
        /// </summary>
        public List<KeyValueModel> SwitchDataSource { get; private set; }
        public SuBiaoAlarmInfoUploadSetViewModel()
        {
            CurrentData = new SuBiaoAlarmInfoUploadModel();
            InitDataSource();
        }

        private void InitDataSource()
        {
            SwitchDataSource = new List<KeyValueModel>()
            {
               new KeyValueModel {Name = ResourceHelper.FindKey("Upload"),Value = "1"},
               new KeyValueModel {Name = ResourceHelper.FindKey("NonUpload"),Value = "0"},
            };
        }

        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            // CurrentData is set only in the constructor and has a private setter, so it is never
            // null here.
            return CurrentData.IsDataChanged();
        }



    }
}
