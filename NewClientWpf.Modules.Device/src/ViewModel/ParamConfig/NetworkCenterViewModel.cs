/*
 * Prepares the network-center settings page, with fixed lists for address mode, protocol and
 * on/off choices, plus presence flags that tell the view which optional servers the device config
 * supports. LoadParams derives every flag by searching the raw config text for a key name, then
 * hands the same text to NetworkCenterModel, which holds the editable values and does saving and
 * change detection. The flags are recomputed on every load, so a config without a key hides the
 * matching section even if an earlier config showed it. Only the text form is handled; IsXmlParams
 * and XmlDoc are not read here.
 */
using System.Collections.Generic;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Service;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class NetworkCenterViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// Backs HasMapUpdSrvDomainMode despite the shorter field name.
        /// </summary>
        private int _hasUpdSrvDomainMode;
        /// <summary>
        /// Centers two to seven use "1"/"0" strings while the other flags use 1/0 ints, so a
        /// binding must compare against the matching type.
        /// </summary>
        private string _hasSecCenter;
        private string _hasThirdCenter;
        private string _hasFourCenter;
        private string _hasFiveCenter;
        private string _hasSixCenter;
        private string _hasSevenCenter;
        private int _hasAdasDsmCenter;
        private int _hasMapUpdate;
        private int _hasNet905;

        public NetworkCenterViewModel()
        {
            InitDataSource();
        }

        private void InitDataSource()
        {
            CurrentData = new NetworkCenterModel();
            // The three address-mode lists share the same codes, "0" for a network address and "1"
            // for a domain name, but are separate instances so each combo box has its own source.
            CenterNetworkModeSource = new List<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("NetAddress"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("DomainName"), Value = "1" }
            };
            JTProtocolTypeSource = new List<KeyValueModel>
            {
                new() { Name = "UDP", Value = "0" },
                new() { Name = "TCP", Value = "1" }
            };
            JTNetworkModeSource = new List<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("NetAddress"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("DomainName"), Value = "1" }
            };
            MapNetworkModeSource = new List<KeyValueModel>()
            {
                new() { Name = ResourceHelper.FindKey("NetAddress"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("DomainName"), Value = "1" }
            };
            SwitchDataSource = new List<KeyValueModel>
            {
                new() { Name = ResourceHelper.FindKey("Disable"), Value = "0" },
                new() { Name = ResourceHelper.FindKey("Enable"), Value = "1" }
            };
        }

        public List<KeyValueModel> CenterNetworkModeSource { get; private set; }
        public List<KeyValueModel> JTNetworkModeSource { get; private set; }
        public List<KeyValueModel> MapNetworkModeSource { get; private set; }
        public List<KeyValueModel> JTProtocolTypeSource { get; private set; }
        public List<KeyValueModel> SwitchDataSource { get; private set; }
        /// <summary>
        /// Created in InitDataSource, which the constructor calls; the public setter allows it to
        /// be replaced.
        /// </summary>
        public NetworkCenterModel CurrentData { get; set; }

        public int HasMapUpdSrvDomainMode
        {
            get => _hasUpdSrvDomainMode;
            set => Set(() => HasMapUpdSrvDomainMode, ref _hasUpdSrvDomainMode, value);
        }

        public string HasSecCenter
        {
            get => _hasSecCenter;
            set => Set(() => HasSecCenter, ref _hasSecCenter, value);
        }

        public string HasThirdCenter
        {
            get => _hasThirdCenter;
            set => Set(() => HasThirdCenter, ref _hasThirdCenter, value);
        }

        public string HasFourCenter
        {
            get => _hasFourCenter;
            set => Set(() => HasFourCenter, ref _hasFourCenter, value);
        }

        public string HasFiveCenter
        {
            get => _hasFiveCenter;
            set => Set(() => HasFiveCenter, ref _hasFiveCenter, value);
        }

        public string HasSixCenter
        {
            get => _hasSixCenter;
            set => Set(() => HasSixCenter, ref _hasSixCenter, value);
        }

        public string HasSevenCenter
        {
            get => _hasSevenCenter;
            set => Set(() => HasSevenCenter, ref _hasSevenCenter, value);
        }

        public int HasAdasDsmCenter
        {
            get => _hasAdasDsmCenter;
            set => Set(() => HasAdasDsmCenter, ref _hasAdasDsmCenter, value);
        }

        /// <summary>
        /// 是否存在地图数据更新服务器
        /// </summary>
        public int HasMapUpdate
        {
            get => _hasMapUpdate;
            set => Set(() => HasMapUpdate, ref _hasMapUpdate, value);
        }

        public int HasNet905
        {
            get => _hasNet905;
            set => Set(() => HasNet905, ref _hasNet905, value);
        }

        #region ParamBaseViewModel重载

        public override void LoadParams(string cfgStr)
        {
            // Contains is a case-sensitive substring test, so a key also matches when it appears
            // inside a longer name, and a null cfgStr throws here.
            HasSecCenter = cfgStr.Contains("SecCenServerFlag") ? "1" : "0";
            HasThirdCenter = cfgStr.Contains("ThirdBbSwitch") ? "1" : "0";
            HasFourCenter = cfgStr.Contains("FourthBbSwitch") ? "1" : "0";
            HasFiveCenter = cfgStr.Contains("FifthBbSwitch") ? "1" : "0";
            HasSixCenter = cfgStr.Contains("SixthBbSwitch") ? "1" : "0";
            // && binds tighter than ?:, so the seventh center shows only when the user has the
            // config.showSeventhBb XML permission and the key is present; if either is missing the
            // flag is "0".
            HasSevenCenter = UserPrivilegeManager.Instance.HasXmlPermission("config.showSeventhBb") &&
                             cfgStr.Contains("SeventhBbSwitch") ? "1" : "0";
            HasAdasDsmCenter = cfgStr.Contains("AIBoxServerIP") ? 1 : 0;
            HasMapUpdate = cfgStr.Contains("MapUpdateSrvIP") ? 1 : 0;
            HasMapUpdSrvDomainMode = cfgStr.Contains("MapUpdSrvDomainMode") ? 1 : 0;
            HasNet905 = cfgStr.Contains("Net905ServerIP") ? 1 : 0;
            // The flags are set before the model loads, and the model receives the unmodified
            // text.
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        /// <summary>
        /// Unlike SaveParams, this does not guard against a null CurrentData.
        /// </summary>
        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }

        #endregion
    }
}
