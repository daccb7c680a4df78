/*
 * Backs the Wi-Fi parameter page: it holds a WifiSetModel for the values and fixed option lists
 * for the drop-downs, and passes loading, saving and change checks to that model. LoadParams
 * decides between the old and new layout by looking for "IsMultiHotSpot" in the config text; in
 * the new layout it renames the module-type options to STA and AP, and validation then requires a
 * password of at least 8 characters.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class WifiSetViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// 0 for the old layout and 1 for the new one; set only by LoadParams.
        /// </summary>
        private int _isNewWifiSet;

        public WifiSetViewModel()
        {
            // CurrentData is get-only, so this model instance is the one used for the whole life
            // of the view model.
            CurrentData = new WifiSetModel();
            InitDataSource();
        }

        public WifiSetModel CurrentData { get; }

        public List<KeyValueModel> EncryptSwDataSource { get; private set; }

        public List<KeyValueModel> EncryptTypeDataSource { get; private set; }

        /// <summary>
        /// STA &amp; AP
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<KeyValueModel> ModuleTypeDataSource { get; private set; }

        public List<KeyValueModel> AuthModeDataSource { get; private set; }

        /// <summary>
        /// IP 
        /// </summary>
        public List<KeyValueModel> IPModeDataSource { get; private set; }

        /// <summary>
        /// 0: 是旧版 1: 是新版
        /// </summary>
        public int IsNewWifiSet
        {
            get { return _isNewWifiSet; }
            set { Set(() => IsNewWifiSet, ref _isNewWifiSet, value); }
        }

        private void InitDataSource()
        {
            // In each list, Value is the code stored in the config and Name is the shown text,
            // taken from a resource or written as a literal.
            EncryptSwDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{ Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel{ Name = ResourceHelper.FindKey("Enable"), Value = "1"},
            };

            EncryptTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{ Name = "None", Value = "0"},
                new KeyValueModel{ Name ="WEP", Value = "1"},
            };

            // The only list LoadParams changes, by renaming entries 0 and 1 in place; their Values
            // "0" and "1" stay the same.
            ModuleTypeDataSource = new System.Collections.ObjectModel.ObservableCollection<KeyValueModel>
            {
                new KeyValueModel{ Name = ResourceHelper.FindKey("InternalWifi"), Value = "0"},
                new KeyValueModel{ Name = ResourceHelper.FindKey("ExternalWifi"), Value = "1"},
            };

            AuthModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{ Name = ResourceHelper.FindKey("OpenMode"), Value = "0"},
                new KeyValueModel{ Name = ResourceHelper.FindKey("ShareMode"), Value = "1"},
                new KeyValueModel{ Name = "WPA", Value = "2"},
                new KeyValueModel{ Name = "WPA-PSK", Value = "3"},
                new KeyValueModel{ Name = "WPA-PSK2", Value = "4"},
            };

            IPModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{ Name = ResourceHelper.FindKey("StaticIP"), Value = "0"},
                new KeyValueModel{ Name = "DHCP", Value = "1"},
            };
        }

        public override void LoadParams(string cfgStr)
        {
            // Contains is case-sensitive. Text that contains "IsMultiHotSpot" gives 0 (old layout)
            // and any other text gives 1. A null cfgStr throws here before the model is called.
            IsNewWifiSet = cfgStr.Contains("IsMultiHotSpot") ? 0 : 1;
            if (IsNewWifiSet == 1)
            {
                // Relies on the two entries created by InitDataSource being at positions 0 and 1.
                ModuleTypeDataSource[0].Name = "STA";
                ModuleTypeDataSource[1].Name = "AP";
            }
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            // saveAllParams is passed through to the model, which builds the config text.
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool CheckParamsValidation()
        {
            bool result = true;
            // Only the new layout is checked. For example, a password of "abc1234" (7 characters)
            // sets ErrorMsg and returns false. In the old layout the method returns true without
            // checking.
            if (IsNewWifiSet == 1)
            {
                if (string.IsNullOrEmpty(CurrentData.Pwd) || CurrentData.Pwd.Length < 8)
                {
                    ErrorMsg = ResourceHelper.FindKey("ApPointPwdTip");
                    result = false;
                }
            }

            return result;
        }

        public override bool IsDataChanged()
        {
            // Change tracking belongs to the model alone; the layout flag and option lists do not
            // count as changes.
            return CurrentData.IsDataChanged();
        }
    }
}
