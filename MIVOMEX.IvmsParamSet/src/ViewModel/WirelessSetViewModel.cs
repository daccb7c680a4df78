/*
 * Backs the wireless dial-up page by passing the configuration text to WirelessSetModel and
 * formatting it back. It also offers fixed option lists for dial-up, dial type, network mode and
 * authentication type. The dial type list holds 3G names by default, and LoadParams refills it
 * with LTE names when the configuration reports a non-zero NetType.
 */
using MIVOMEX.ParamSet.Model;
using Prism.Commands;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.ParamModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// 无线设置模型
    /// </summary>
    public class WirelessSetViewModel : ParamBaseViewModel
    {
		#region 构造函数
        public WirelessSetViewModel()
        {
            CurrentData = new WirelessSetModel();
            InitDataSource();
        }
		#endregion

		#region 属性
        /// <summary>
        /// 当前数据
        /// </summary>
        public WirelessSetModel CurrentData { get; }
        /// <summary>
        /// 拨号数据源
        /// </summary>
        public List<KeyValueModel> DialUpDataSource { get; private set; }
        /// <summary>
        /// APN类型数据源
        /// </summary>
        public ObservableCollection<KeyValueModel> DialTypeDataSource { get; private set; }
        /// <summary>
        /// 网络模式温数据源
        /// </summary>
        public List<KeyValueModel> NetModeDataSource { get; private set; }
        /// <summary>
        /// 认证类型数据源
        /// </summary>
        public List<KeyValueModel> AuthTypeDataSource { get; private set; }
		#endregion

		#region 初始化
        private void InitDataSource()
        {
            DialUpDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("Disable"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Enable"), Value = "1" }
            };
            // This list is observable because LoadParams refills it in place, while in this class
            // the other lists do not change after construction.
            DialTypeDataSource = new ObservableCollection<KeyValueModel>
            {
                new KeyValueModel{Name="WCDMA",Value="0"},
                new KeyValueModel{Name="EVDO",Value="1"},
                new KeyValueModel{Name="TD-SCDMA",Value="2"}
            };
            NetModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name="Auto",Value="0"},
                new KeyValueModel{Name="GSM",Value="1"},
                new KeyValueModel{Name="WCDMA/TD/EVDO",Value="2"},
                new KeyValueModel{Name="LTE",Value="3"},
                new KeyValueModel{Name="LTE>WCDMA>GSM",Value="4"}
            };
            AuthTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name="None",Value="0"},
                new KeyValueModel{Name="PAP",Value="1"},
                new KeyValueModel{Name="CHAP",Value="2"},
                new KeyValueModel { Name = "PAP&CHAP", Value = "3" }
            };
        }
		#endregion

		#region 重写父类
        public override void LoadParams(string cfgStr)
        {
            //如果是4G网络,apn模式需要增加三个类型
            string pattern = @"NetType = ([0-9]?)";
            // The pattern needs the literal text "NetType = " with one space on each side of '=',
            // it captures at most one digit, and only the first match counts. Example: "NetType =
            // 1" gives 1 and switches to the LTE names. "NetType = 0", "NetType=1", or "NetType =
            // " followed by no digit leave the list as it is.
            Match match = Regex.Match(cfgStr, pattern);
            if (match.Success && int.TryParse(match.Groups[1].Value, out int iTmp) && iTmp != 0)
            {
                // The collection is cleared and refilled, not replaced, so the same bound list
                // keeps Values 0 to 2 under new names. Nothing here restores the 3G names, so once
                // switched, the LTE names stay for later loads.
                DialTypeDataSource.Clear();
                DialTypeDataSource.Add(new KeyValueModel { Name = "FDD-LTE", Value = "0" });
                DialTypeDataSource.Add(new KeyValueModel { Name = "TDD-LTE", Value = "1" });
                DialTypeDataSource.Add(new KeyValueModel { Name = "EVDO/LTE", Value = "2" });
            }
            // The list is updated before the model loads the same configuration text.
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // saveToMulti is not used, saveAllParams is passed to the model, and a null model
            // gives null.
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            // This delegates to the model with no null check, so CurrentData must be set when it
            // is called.
            return CurrentData.IsDataChanged();
        }
		#endregion
    }
}
