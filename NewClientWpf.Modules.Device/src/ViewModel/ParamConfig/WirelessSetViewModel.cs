/*
 * Backs the wireless dial-up parameter page: it holds a WirelessSetModel and the option lists for
 * the drop-downs, and loads either the base class's XmlDoc or plain config text into the model.
 * For plain text, a NetType value other than 0 replaces the dial-type options with LTE variants
 * before the model reads the values.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class WirelessSetViewModel : ParamBaseViewModel
    {
        public WirelessSetViewModel()
        {
            CurrentData = new NewClientWpf.Modules.Device.Model.ParamConfig.WirelessSetModel();
            InitDataSource();
        }

        /// <summary>
        /// Get-only, so only the constructor can set it.
        /// </summary>
        public NewClientWpf.Modules.Device.Model.ParamConfig.WirelessSetModel CurrentData { get; }

        public List<KeyValueModel> DialUpDataSource { get; private set; }
        /// <summary>
        /// An ObservableCollection because LoadParams clears it and refills it. Clear and Add raise
        /// collection-change notifications, so a bound list follows the change.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<KeyValueModel> DialTypeDataSource { get; private set; }
        public List<KeyValueModel> NetModeDataSource { get; private set; }
        public List<KeyValueModel> AuthTypeDataSource { get; private set; }
        private void InitDataSource()
        {
            // Value holds the code stored in the config and Name holds the shown text.
            DialUpDataSource = new List<KeyValueModel>{
                new KeyValueModel{ Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel{ Name = ResourceHelper.FindKey("Enable"), Value = "1"},
            };

            DialTypeDataSource = new System.Collections.ObjectModel.ObservableCollection<KeyValueModel>
            {
                new KeyValueModel { Name = "WCDMA", Value = "0" },
                new KeyValueModel { Name = "EVDO", Value = "1" },
                new KeyValueModel { Name = "TD-SCDMA", Value = "2" }
            };

            NetModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "Auto", Value = "0" },
                new KeyValueModel { Name = "GSM", Value = "1" },
                new KeyValueModel { Name = "WCDMA/TD/EVDO", Value = "2" },
                new KeyValueModel { Name = "LTE", Value = "3" },
                new KeyValueModel { Name = "LTE>WCDMA>GSM", Value = "4" }
            };

            AuthTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "None", Value = "0" },
                new KeyValueModel { Name = "PAP", Value = "1" },
                new KeyValueModel { Name = "CHAP", Value = "2" },
                new KeyValueModel { Name = "PAP&CHAP", Value = "3" }
            };
           

        }
        public override void LoadParams(string cfgStr)
        {
            // IsXmlParams and XmlDoc come from the base class. The XML path returns before the
            // NetType check, so the dial-type list keeps its WCDMA, EVDO and TD-SCDMA entries.
            if (IsXmlParams)
            {
                CurrentData?.LoadParams(XmlDoc);
                return;
            }
            // The pattern needs exactly one space on each side of "=" and captures zero or one
            // digit. "NetType = 1" gives 1 and swaps the list, "NetType = 12" captures only 1, and
            // "NetType = x" captures an empty string, which TryParse rejects.
            string strReg = "NetType = ([0-9]?)";
            Match m = Regex.Match(cfgStr, strReg);
            if (m.Success)
            {
                int netType;
                if (int.TryParse(m.Groups[1].Value, out netType))
                {
                    if (netType != 0)
                    {
                        // The replacement entries reuse the Values 0 to 2, so a stored dial-type
                        // code keeps its position while its shown name changes.
                        DialTypeDataSource.Clear();
                        DialTypeDataSource.Add(new KeyValueModel { Name = "FDD-LTE", Value = "0" });
                        DialTypeDataSource.Add(new KeyValueModel { Name = "TDD-LTE", Value = "1" });
                        DialTypeDataSource.Add(new KeyValueModel { Name = "EVDO/LTE", Value = "2" });
                    }
                }
            }
            // Runs after any list swap, so the model's values are read against the final dial-type
            // options.
            CurrentData?.LoadParams(cfgStr);
        }
        public override string SaveParams(bool saveAllParams = false)
        {
            // Returns null only if CurrentData is null; otherwise the model formats the text,
            // passing saveAllParams through.
            return CurrentData?.FormatParams(saveAllParams);
        }


        public override bool IsDataChanged()
        {
            // Change tracking belongs to the model, so swapping the dial-type list does not count
            // as a change.
            return CurrentData.IsDataChanged();
        }
    }
}
