/*
 * Serves the pan-tilt serial settings page, where each combo box shows readable text while the
 * stored value is a code. PtzSetModel does the loading, saving and change detection from the text
 * config, and IsXmlParams is not checked here.
 */
using System.Collections.Generic;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class PtzSetViewModel : ParamBaseViewModel
    {
        public List<KeyValueModel> ProtocolDataSource { get; set; }
        public List<KeyValueModel> BaudRitDataSource { get; set; }
        public List<KeyValueModel> DataBitDataSource { get; set; }
        public List<KeyValueModel> StopBitDataSource { get; set; }
        public List<KeyValueModel> CheckBitDataSource { get; set; }

        public PtzSetModel CurrentData { get; }

        public PtzSetViewModel()
        {
            CurrentData = new PtzSetModel();
            InitDataSource();
        }

        private void InitDataSource()
        {
            ProtocolDataSource = new List<KeyValueModel>
            {
                new() { Name = "Pelco-D", Value = "0" },
                new() { Name = "Pelco-P", Value = "1" }
            };
            // Listed from 8 down to 5 while the codes run from 3 down to 0, so picking "7" stores
            // "2".
            DataBitDataSource = new List<KeyValueModel>
            {
                new() { Name = "8", Value = "3" },
                new() { Name = "7", Value = "2" },
                new() { Name = "6", Value = "1" },
                new() { Name = "5", Value = "0" }
            };
            StopBitDataSource = new List<KeyValueModel>
            {
                new() { Name = "1", Value = "0" },
                new() { Name = "2", Value = "1" }
            };
            // Parity choices are coded by position, from "None" as "0" to "Space" as "4".
            CheckBitDataSource = new List<KeyValueModel>
            {
                new() { Name = "None", Value = "0" },
                new() { Name = "Odd", Value = "1" },
                new() { Name = "Even", Value = "2" },
                new() { Name = "Mark", Value = "3" },
                new() { Name = "Space", Value = "4" }
            };
            // Only four rates are offered, from "1200" as "0" to "9600" as "3".
            BaudRitDataSource = new List<KeyValueModel>
            {
                new() { Name = "1200", Value = "0" },
                new() { Name = "2400", Value = "1" },
                new() { Name = "4800", Value = "2" },
                new() { Name = "9600", Value = "3" }
            };
        }

        #region ParamBaseViewModel重载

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
            // CurrentData is get-only and set in the constructor, so it cannot be null here.
            return CurrentData.IsDataChanged();
        }

        #endregion
    }
}
