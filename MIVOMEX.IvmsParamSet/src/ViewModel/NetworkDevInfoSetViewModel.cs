/*
 * Holds the network device settings page: it owns a NetworkDevInfoSetModel, builds the option
 * lists the page binds to, and passes load, save and change checks through to the model. The
 * constructor creates the model before it fills the lists. LoadParams gives the config string to
 * the model to parse, and SaveParams returns the string the model formats.
 */
using System.Collections.Generic;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// 网络设备信息设置VM
    /// </summary>
    public class NetworkDevInfoSetViewModel : ParamBaseViewModel
    {
        public NetworkDevInfoSetViewModel()
        {
            CurrentData = new NetworkDevInfoSetModel();
            InitDataSource();
        }
        public NetworkDevInfoSetModel CurrentData { get; set; }
        /// <summary>
        /// 使能数据源
        /// </summary>
        public List<KeyValueModel> EnableDataSource { get; set; }

        /// <summary>
        /// 设备类型数据源
        /// </summary>
        public List<KeyValueModel> DevTypeDataSource { get; set; }

        private void InitDataSource()
        {
            EnableDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    // Display names come from resource lookup, while Value holds the stored code
                    // as a string: "0" for disabled, "1" for enabled.
                    Name = ResourceHelper.FindKey("Disable"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Enable"),
                    Value = "1"
                }
            };
            DevTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    // Only one device type is offered; its Value is the enum member's integer
                    // value written as a string.
                    Name = ResourceHelper.FindKey("NetworkDevType01"),
                    Value = ((int)DevFromPackType.NetworkDevType01).ToString()
                },
            };
        }
        public override void LoadParams(string cfgStr)
        {
            // The null-conditional skips loading if CurrentData has been set to null through its
            // public setter.
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // saveToMulti is not used here; the second argument is always false, and the result is
            // null when CurrentData is null.
            return CurrentData?.FormatParams(saveAllParams, false);
        }
        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
