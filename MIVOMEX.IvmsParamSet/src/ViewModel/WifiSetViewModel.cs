/*
 * Backs the Wi-Fi settings page. LoadParams inspects the configuration text to pick the old or new
 * layout and to decide whether upload-server fields are shown, then loads WifiSetModel and hooks
 * the first hotspot item. Whenever an item is selected or its AuthMode changes, the shared
 * encryption-type list is relabelled to suit that item's authentication mode. In the new layout
 * the module types read STA and AP, and validation requires a password of at least eight
 * characters.
 */
using MIVOMEX.ParamSet.Model;
using Prism.Commands;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.ParamModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// wifi设置模型
    /// </summary>
    public class WifiSetViewModel : ParamBaseViewModel
    {
		#region 成员
        /// <summary>
        /// This is kept as an int: 1 means the new layout and 0 the old one.
        /// </summary>
        private int _isNewWifiSet;
		#endregion

		#region 构造函数
        public WifiSetViewModel()
        {
            CurrentData = new WifiSetModel();
            InitCommand();
            InitDataSource();
        }
		#endregion

		#region 属性
        /// <summary>
        /// 当前数据模型
        /// </summary>
        public WifiSetModel CurrentData { get; }
        /// <summary>
        /// 加密开关数据源
        /// </summary>
        public List<KeyValueModel> EncryptSwDataSource { get; private set; }
        /// <summary>
        /// 加密类型数据源
        /// </summary>
        public ObservableCollection<KeyValueModel> EncryptTypeDataSource { get; private set; }
        /// <summary>
        /// 模块类型数据源
        /// </summary>
        public ObservableCollection<KeyValueModel> ModuleTypeDataSource { get; private set; }
        /// <summary>
        /// 认证方式数据源
        /// </summary>
        public List<KeyValueModel> AuthModeDataSource { get; private set; }
        /// <summary>
        /// Ip模式
        /// </summary>
        public List<KeyValueModel> IPModeDataSource { get; private set; }
		#endregion

		#region 命令
        /// <summary>
        /// Wifi参数选择改变命令
        /// </summary>
        public ICommand WifiSelectionChangedCommand { get; private set; }
		#endregion

		#region 属性定义

        /// <summary>
        /// 是否是新版Wifi设置格式
        /// </summary>
        public int IsNewWifiSet
        {
            get { return _isNewWifiSet; }
            set { SetProperty(ref _isNewWifiSet, value); }
        }
        /// <summary>
        /// This is true when the configuration text contains wifiUploadServerIp, and it is set
        /// again on every load.
        /// </summary>
        private bool _showWifiUploadServer;
        public bool ShowWifiUploadServer
        {
            get { return _showWifiUploadServer; }
            set { SetProperty(ref _showWifiUploadServer, value); }
        }
		#endregion

		#region 命令实现
        private void InitCommand()
        {
            WifiSelectionChangedCommand = new DelegateCommand<SelectionChangedEventArgs>(OnWifiSelectionChanged);
        }

        private void OnWifiSelectionChanged(SelectionChangedEventArgs e)
        {
            // Events with no added item, or whose first added item is not a WifiSetItemModel, are
            // ignored. The handler is removed before it is added, so selecting the same item again
            // does not subscribe it twice.
            if (e.AddedItems == null || e.AddedItems.Count == 0)
            {
                return;
            }

            if (e.AddedItems[0] is WifiSetItemModel wifi)
            {
                RefreshEncryptTypes(wifi);

                wifi.PropertyChanged -= Wifi_PropertyChanged;
                wifi.PropertyChanged += Wifi_PropertyChanged;
            }
        }

        /// <summary>
        /// 刷新加密类型
        /// </summary>
        /// <param name="wifi">Wifi模型</param>
        private void RefreshEncryptTypes(WifiSetItemModel wifi)
        {
            // The two existing entries are renamed in place instead of replaced, so their Values
            // stay "0" and "1" and a stored encryption type keeps pointing at the same entry.
            // AuthMode above 1 (WPA, WPA-PSK, WPA-PSK2) gives TKIP/AES, 0 or 1 gives None/WEP, and
            // a non-numeric AuthMode leaves the labels unchanged. Example: AuthMode "3" renames
            // entry "0" to TKIP. The list is shared by all items, so it shows the labels for the
            // item refreshed last. First relies on both entries created in InitDataSource.
            if (null == wifi)
            {
                return;
            }

            if (int.TryParse(wifi.AuthMode, out int authMode))
            {
                if (authMode > 1)
                    // WPA , WPA-PSK , WPA-PSK2
                {
                    EncryptTypeDataSource.First(i => i.Value == "0").Name = "TKIP";
                    EncryptTypeDataSource.First(i => i.Value == "1").Name = "AES";
                }
                else
                {
                    EncryptTypeDataSource.First(i => i.Value == "0").Name = "None";
                    EncryptTypeDataSource.First(i => i.Value == "1").Name = "WEP";
                }
            }
        }

        private void Wifi_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only AuthMode changes matter, because AuthMode is the only input RefreshEncryptTypes
            // reads.
            if (e.PropertyName == "AuthMode")
            {
                if (sender is WifiSetItemModel wifi)
                {
                    RefreshEncryptTypes(wifi);
                }
            }
        }
		#endregion

		#region 初始化
        private void InitDataSource()
        {
            EncryptSwDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("Disable"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Enable"), Value = "1" },
            };
            // The list starts with the labels for AuthMode 0 or 1; RefreshEncryptTypes renames
            // these two entries and finds them by Value.
            EncryptTypeDataSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel { Name = "None", Value = "0" },
                new KeyValueModel { Name = "WEP", Value = "1" },
            };
            // These labels come from resources, and LoadParams overwrites them with STA and AP in
            // the new layout.
            ModuleTypeDataSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("InternalWifi"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ExternalWifi"), Value = "1" },
            };
            AuthModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name=ResourceHelper.FindKey("OpenMode"),Value="0"},
                new KeyValueModel{Name=ResourceHelper.FindKey("ShareMode"),Value="1"},
                new KeyValueModel{Name="WPA",Value="2"},
                new KeyValueModel{Name="WPA-PSK",Value="3"},
                new KeyValueModel{Name="WPA-PSK2",Value="4"},
            };
            IPModeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("StaticIP"),Value = "0"},
                new KeyValueModel{Name = "DHCP",Value = "1"}
            };
        }
		#endregion

		#region 重写父类
        public override void LoadParams(string cfgStr)
        {
            // Example: text containing IsMultiHotSpot gives 0 and keeps the resource module
            // labels. Text without it gives 1, renames the module types to STA and AP, and turns
            // on the password rule in CheckParamsValidation.
            IsNewWifiSet = cfgStr.Contains("IsMultiHotSpot") ? 0 : 1;
            ShowWifiUploadServer = cfgStr.Contains("wifiUploadServerIp");
            if (IsNewWifiSet == 1)
            {
                ModuleTypeDataSource[0].Name = "STA";
                ModuleTypeDataSource[1].Name = "AP";
            }
            CurrentData.LoadParams(cfgStr);
            // After loading, only the first item is hooked, and its AuthMode sets the encryption
            // labels; other items are hooked when the user selects them.
            WifiSetItemModel wifi = CurrentData.Wifis.FirstOrDefault();
            if (null != wifi)
            {
                wifi.PropertyChanged += Wifi_PropertyChanged;
                RefreshEncryptTypes(wifi);
            }
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool CheckParamsValidation()
        {
            var ret = true;
            // The password is checked only in the new layout: null, empty or shorter than 8
            // characters fails and sets ErrorMsg. Example: "1234567" fails and "12345678" passes.
            if (IsNewWifiSet == 1)
            {
                if (string.IsNullOrEmpty(CurrentData.Pwd) || CurrentData.Pwd.Length < 8)
                {
                    ErrorMsg = ResourceHelper.FindKey("ApPointPwdTip");
                    ret = false;
                }
            }
            return ret;
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
		#endregion
    }
}
