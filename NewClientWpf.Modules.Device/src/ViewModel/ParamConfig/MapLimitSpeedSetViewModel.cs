/*
 * Wraps one map speed-limit settings model with three fixed option lists. LoadParams reads from
 * the base class's XmlDoc when IsXmlParams is set and otherwise parses the raw string, while
 * SaveParams and IsDataChanged delegate to the same model.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using System.Collections.Generic;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class MapLimitSpeedSetViewModel : ParamBaseViewModel
    {
        public MapLimitSpeedSet CurrentData { get; private set; }

        public List<KeyValueModel> SwitchDataSource { get; set; }

        public List<KeyValueModel> VehicleTypeDataSource { get; set; }

        /// <summary>
        /// Download switch choices: Close is 0 and Open is 1.
        /// </summary>
        public List<KeyValueModel> CDN_DownLoadType { get; set; }
        public MapLimitSpeedSetViewModel()
        {
            CurrentData = new MapLimitSpeedSet();
            InitDataSource();
        }
        private void InitDataSource()
        {
            // Enable is listed first here, but the codes match the other switches: Enable is 1 and
            // Disable is 0.
            SwitchDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("Enable"), Value = "1"},
                new KeyValueModel {Name = ResourceHelper.FindKey("Disable"), Value = "0"}
            };
            // Vehicle type codes run 0 to 3 in list order.
            VehicleTypeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("MapLimitSpeedVehicleTypeSmall"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("MapLimitSpeedVehicleTypeTrack"), Value = "1"},
                new KeyValueModel {Name = ResourceHelper.FindKey("MapLimitSpeedVehicleTypeBus"), Value = "2"},
                new KeyValueModel {Name = ResourceHelper.FindKey("MapLimitSpeedVehicleTypeHazardTruck"), Value = "3"},
            };
            CDN_DownLoadType = new List<KeyValueModel>()
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("MapCDN_DownLoad_Close"),Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("MapCDN_DownLoad_Open"),Value = "1"}
            };
        }

        public override void LoadParams(string cfgStr)
        {
            // In XML mode, cfgStr is ignored and the model reads XmlDoc, which the base class must
            // already hold.
            if (IsXmlParams)
            {
                CurrentData.LoadParams(XmlDoc);
                return;
            }
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            // saveAllParams is forwarded as is; the format of the result comes from the model.
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
