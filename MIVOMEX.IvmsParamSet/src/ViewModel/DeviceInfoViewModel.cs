/*
 * Backs a device-information parameter page. The constructor resolves the event aggregator,
 * creates the DeviceInfoModel, sets speed unit 0 with its description, and subscribes so later
 * speed-unit events update both values. LoadParams sets edit and visibility flags from user
 * permissions and the config string, lets the model parse the string, then rebuilds the option
 * lists. SaveParams and IsDataChanged defer to the model. SavePartParams keeps only the
 * mileage-calculation and people-count entries of the model's output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Prism.Modularity;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Manager;
using MIVOMEX.Framework.Utilities;
using CommonServiceLocator;
using Prism.Events;
using MIVOMEX.ParamSet.Utilities;
using MIVOMEX.API;
using System.Windows;
using MIVOMEX.Entity;
using MIVOMEX.ParamSet.Events;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class DeviceInfoViewModel : ParamBaseViewModel
    {
        #region Field
        private bool _canEditDevId;
        private string _spdUnitDesc;//配置界面速度单位描述

        private readonly IEventAggregator _eventAggregator;
        private bool _hideSimCard;

        private bool _showDriverLicense;

        private bool _showOwnerPhone;

        private bool _showCarVin;

        private bool _showEngineId;

        private bool _showCountPeople;
        private int _speedUnit;
        #endregion

        #region Prop

        /// <summary>
        /// Separate from SpeedUnit: it starts at 1, and neither the constructor nor the speed-unit
        /// event changes it.
        /// </summary>
        public int SpdUnit { get; set; } = 1;

        /// <summary>
        /// CurrentData is created here, so the null-conditional calls in LoadParams and SaveParams
        /// reach a model unless a caller later sets it to null.
        /// </summary>
        public DeviceInfoViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            CurrentData = new DeviceInfoModel();
            SpeedUnit = 0;
            // The description is derived from the same value just set, so the two start in step.
            SpdUnitDesc = CommonHelper.GetSpeedUnitDesc(SpeedUnit);
            Subscribe();
        }


        /// <summary>
        /// 参数设置界面所有的键值对资源
        /// </summary>
        public List<KeyValueModel> MileCalSource { get; private set; }

        public List<KeyValueModel> SwitchSource { get; private set; }

        public DeviceInfoModel CurrentData { get; set; }

        public bool CanEditDevId
        {
            get
            {
                return _canEditDevId;
            }

            set
            {
                Set(() => CanEditDevId, ref _canEditDevId, value);
            }
        }

        public bool HideSimCard
        {
            get
            {
                return _hideSimCard;
            }

            set
            {
                Set(() => HideSimCard, ref _hideSimCard, value);
            }
        }

        public string SpdUnitDesc
        {
            get
            {
                return _spdUnitDesc;
            }
            set
            {
                Set(() => SpdUnitDesc, ref _spdUnitDesc, value);
            }
        }

        public bool ShowDriverLicense
        {
            get
            {
                return _showDriverLicense;
            }

            set
            {
                this.SetProperty(ref _showDriverLicense, value, nameof(ShowDriverLicense));
            }
        }


        public bool ShowOwnerPhone
        {
            get
            {
                return _showOwnerPhone;
            }

            set
            {
                this.SetProperty(ref _showOwnerPhone, value, nameof(ShowOwnerPhone));
            }
        }


        public bool ShowCarVin
        {
            get
            {
                return _showCarVin;
            }

            set
            {
                this.SetProperty(ref _showCarVin, value, nameof(ShowCarVin));
            }
        }


        public bool ShowEngineId
        {
            get
            {
                return _showEngineId;
            }

            set
            {
                this.SetProperty(ref _showEngineId, value, nameof(ShowEngineId));
            }
        }


        public bool ShowCountPeople
        {
            get
            {
                return _showCountPeople;
            }

            set
            {
                this.SetProperty(ref _showCountPeople, value, nameof(ShowCountPeople));
            }
        }

        public int SpeedUnit
        {
            get
            {
                return _speedUnit;
            }

            set
            {
                Set(() => SpeedUnit, ref _speedUnit, value);
            }
        }

        #endregion
        /// <summary>
        /// 订阅事件
        /// </summary>
        private void Subscribe()
        {
            // ThreadOption.UIThread runs the handler on the UI thread, so the property-change
            // notifications raised by the setters reach bound controls on that thread. The unit
            // and its description are updated together, so they stay consistent.
            _eventAggregator.GetEvent<SpeedUnitChangedEvent>().Subscribe(spdUnit =>
            {
                SpeedUnit = spdUnit;
                SpdUnitDesc = CommonHelper.GetSpeedUnitDesc(spdUnit);
            }, ThreadOption.UIThread);
        }

        private void InitDataSource()
        {
            // Both lists map the localized "Disable" text to "0" and "Enable" to "1". They are
            // rebuilt on every LoadParams call, so each load looks up the resource text again.
            MileCalSource = new List<KeyValueModel>
            {
                new KeyValueModel{ Name = ResourceHelper.FindKey("Disable"),Value = "0"},
                new KeyValueModel { Name = ResourceHelper.FindKey("Enable"), Value ="1"}
            };
            SwitchSource = new List<KeyValueModel>()
            {
                new KeyValueModel{ Name = ResourceHelper.FindKey("Disable"),Value = "0"},
                new KeyValueModel { Name = ResourceHelper.FindKey("Enable"), Value ="1"}
            };
        }

        /// <summary>
        /// Visibility flags come from plain substring checks on the raw string. For example,
        /// "CarVIN=X,OwnerPhone=Y" sets ShowCarVin and ShowOwnerPhone to true and the other three
        /// to false. Any key that merely contains one of these names also counts. Each call
        /// overwrites every flag, so fields from a previous load do not linger.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            CanEditDevId = UserPrivilegeManager.Instance.HasXmlPermission("config.enableEditDevId");
            HideSimCard = UserPrivilegeManager.Instance.HasXmlPermission("config.hideSim");
            ShowCarVin = cfgStr.Contains("CarVIN");
            ShowDriverLicense = cfgStr.Contains("DriverLicense");
            ShowEngineId = cfgStr.Contains("EngineID");
            ShowOwnerPhone = cfgStr.Contains("OwnerPhone");
            ShowCountPeople = cfgStr.Contains("CountPeople");
            // The model parses the string before the option lists are built, so the lists are
            // replaced only after the data is loaded.
            CurrentData?.LoadParams(cfgStr);
            InitDataSource();
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
           // The formatting rules belong to the model. The second argument is always false here,
           // and the result is null when CurrentData is null.
           return CurrentData?.FormatParams(saveAllParams, false);
        }

        /// <summary>
        /// 设置指定参数
        /// </summary>
        /// <returns></returns>
        public string SavePartParams()
        {
            // The model's output is split on commas and each entry is kept if it contains either
            // key. For example, "A=1,MileageCalSW=1,CountPeople=0" yields
            // "MileageCalSW=1,CountPeople=0".
            string[] part = CurrentData?.FormatParams(false, false).Split(',');
            List<string> value = new List<string>();
            foreach (var item in part)
            {
                if (item.Contains("MileageCalSW") || item.Contains("CountPeople"))
                {
                    value.Add(item);
                }
            }
            // When no entry matches, the result is an empty string, not null.
            if (value.Count > 0)
            {
                return string.Join(",", value.ToArray());
            }
            return string.Empty;
        }

        public override bool IsDataChanged()
        {
            // Change tracking lives in the model, so edits made only to the view model's flags are
            // not reported as changes.
            return CurrentData.IsDataChanged();
        }
    }
}
