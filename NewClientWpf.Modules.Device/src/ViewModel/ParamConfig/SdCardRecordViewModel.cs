/*
 * View model for the SD card recording backup page. It holds one SdCardBackupModel and a
 * Disable/Enable option list, and forwards loading, saving and change tracking to the model.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class SdCardRecordViewModel : ParamBaseViewModel
    {

        public SdCardRecordViewModel()
        {
            // Creates the model and the option list in the constructor, so both exist before any
            // load, unlike pages that build their lists inside LoadParams.
            InitDataSource();
        }

        public SdCardBackupModel CurrentData { get; private set; }
        public List<KeyValueModel> RecordBackupDataSource { get; private set; }

        private void InitDataSource()
        {
            CurrentData = new SdCardBackupModel();

            RecordBackupDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("Enable"), Value = "1"}
            };
        }
        public override void LoadParams(string cfgStr)
        {
            // IsXmlParams picks the source: the parsed XmlDoc or the raw config string. The option
            // list is not rebuilt on load.
            if(IsXmlParams)
                CurrentData?.LoadParams(XmlDoc);
            else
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
