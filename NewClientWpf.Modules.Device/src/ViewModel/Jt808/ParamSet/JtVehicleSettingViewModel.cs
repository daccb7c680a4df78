/*
 * Edits the vehicle parameter set of JT808 devices. LoadParams copies a queried result into
 * CurrentData once, splitting the packed collision and photo-control words into separate fields,
 * and keeps a copy in _defaultConfig that OnRefresh restores. The four photo commands set or clear
 * single bits of the time and distance photo masks in CurrentData. OnSave sends to the loaded
 * device, and OnSaveToMultiDevice first asks the user to pick devices. Both go through
 * SaveToJt2019Device when the loaded device is an AtsCar and through SaveToDevice otherwise, and
 * the 2019 path packs the fields back into words. Every save result is shown as a tip published
 * through the event aggregator.
 */
namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    using Infrastructure;
    using Infrastructure.Interfaces;
    using NewClientWpf.Model;
    using Model.Jt808;
    using NewClientWpf.Model.JsonModel;
    using NewClientWpf.Service;
    using PubStubEvents;
    using Prism.Commands;
    using Prism.Events;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Input;
    using Util;
    using Util.Extensions;
    using CommonServiceLocator;

    /// <summary>
    /// 车辆参数设置
    /// </summary>
    public class JtVehicleSettingViewModel : JtParamSetBaseViewModel
    {
        /// <summary>
        /// Copy of CurrentData as it stood after LoadParams. OnRefresh copies it back so that
        /// unsaved edits can be discarded.
        /// </summary>
        private readonly JtVehicleModel _defaultConfig;
        /// <summary>
        /// Device ID taken from the loaded parameter result. OnSave targets only this device, and
        /// the ID stays null until LoadParams has accepted a result.
        /// </summary>
        private string _devId;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;
        private readonly IAppSettingService _appSettingService;

        /// <summary>
        /// 定位汇报基准
        /// </summary>
        public List<KeyValueModel> LocationReportBasisDataSource { get; private set; }

        /// <summary>
        /// 定位汇报策略
        /// </summary>
        public List<KeyValueModel> LocationReportStrategyDataSource { get; private set; }

        /// <summary>
        /// 固定时间间隔单位
        /// </summary>
        public List<KeyValueModel> FixTimeIntervalUnitDataSource { get; private set; }

        /// <summary>
        /// 固定距离间隔单位
        /// </summary>
        public List<KeyValueModel> FixDistanceIntervalUnitDataSource { get; private set; }

        /// <summary>
        /// 数据
        /// </summary>
        public JtVehicleModel CurrentData { get; }

        /// <summary>
        /// 设置定时拍照
        /// </summary>
        public ICommand SetFixTimeTakePhotoCommand { get; private set; }

        /// <summary>
        /// 设置定距拍照
        /// </summary>
        public ICommand SetFixDistanceTakePhotoCommand { get; private set; }

        /// <summary>
        /// 清除定时拍照
        /// </summary>
        public ICommand ClearFixTimeTakePhotoCommand { get; private set; }

        /// <summary>
        /// 清除定距拍照
        /// </summary>
        public ICommand ClearFixDistanceTakePhotoCommand { get; private set; }

        /// <summary>
        /// Speed unit as the integer stored in the app setting. The constructor reads it, and every
        /// LoadParams call reads it again.
        /// </summary>
        private int _speedUnit;

        /// <summary>
        /// 速度单位
        /// </summary>
        public int SpeedUnit
        {
            get { return _speedUnit; }
            set { Set(() => SpeedUnit, ref _speedUnit, value); }
        }

        private string _speedUnitDesc;

        /// <summary>
        /// 速度单位描述
        /// </summary>
        public string SpeedUnitDesc
        {
            get { return _speedUnitDesc; }
            set { Set(() => SpeedUnitDesc, ref _speedUnitDesc, value); }
        }

        private string _mileageUnitDesc;

        /// <summary>
        /// 里程单位描述
        /// </summary>
        public string MileageUnitDesc
        {
            get { return _mileageUnitDesc; }
            set { Set(() => MileageUnitDesc, ref _mileageUnitDesc, value); }
        }

        /// <summary>
        /// ctor.
        /// </summary>
        public JtVehicleSettingViewModel()
        {
            // The services come from the global service locator, so they must be registered before
            // this view model is created.
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();

            // The MAP/SPEEDUNIT setting is read as text, with the Kilometers enum value as the
            // fallback, and converted with ToInt. Both unit descriptions are derived from it.
            SpeedUnit = _appSettingService.GetAppSetting("MAP", "SPEEDUNIT", ((int)NewClientWpf.Util.SpeedUnit.Kilometers).ToString()).ToInt();
            SpeedUnitDesc = CommonHelper.GetSpeedUnit(SpeedUnit);
            MileageUnitDesc = CommonHelper.GetMileageUnit(SpeedUnit);
            // Both models start empty, so a refresh before LoadParams restores this empty state.
            _defaultConfig = new JtVehicleModel();
            CurrentData = new JtVehicleModel();
            InitCommand();
            InitDataSource();
        }

        /// <summary>
        /// Each command takes a nullable int, which is the one-based bit position passed as the
        /// command parameter. The handlers ignore a null parameter.
        /// </summary>
        private void InitCommand()
        {
            SetFixTimeTakePhotoCommand = new DelegateCommand<int?>(OnSetFixTimeTakePhoto);
            ClearFixTimeTakePhotoCommand = new DelegateCommand<int?>(OnClearFixTimeTakePhoto);
            SetFixDistanceTakePhotoCommand = new DelegateCommand<int?>(OnSetFixDistanceTakePhoto);
            ClearFixDistanceTakePhotoCommand = new DelegateCommand<int?>(OnClearFixDistanceTakePhoto);
        }

        private void InitDataSource()
        {
            // The Value strings are the option codes, 0 to 2 for the strategy and 0 or 1 for the
            // other lists. The visible names come from resource keys.
            LocationReportStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808LocationReportStrategyFixTime"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808LocationReportStrategyFixDistance"), Value = "1"},
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808LocationReportStrategyFixTimeAndDistance"), Value = "2"}
            };

            LocationReportBasisDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808LocationReportBasisAccStatus"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808LocationReportBasisLoginAccStatus"), Value = "1"}
            };

            // The values 0 and 1 match the single unit bit (bit 16) that LoadParams extracts for
            // distance photos, and the time list below does the same for timed photos.
            FixDistanceIntervalUnitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808_RollCall_Unit_Meter"), Value = "0" },
                new KeyValueModel {Name = ResourceHelper.FindKey("Jt808_RollCall_Unit_Kilometer"), Value = "1" }
            };

            FixTimeIntervalUnitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("Second"), Value = "0" },
                new KeyValueModel {Name = ResourceHelper.FindKey("Minute"), Value = "1" }
            };
        }

        /// <summary>
        /// Publishes the message as a ShowTipEvent so that a subscribed view can display it. Both
        /// save paths report their outcome through here.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        /// <summary>
        /// 加载参数
        /// </summary>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            // The speed unit is read again before the HasLoaded check. A changed setting therefore
            // reaches SpeedUnit and SpeedUnitDesc even when the parameters themselves are not
            // loaded again.
            SpeedUnit = _appSettingService.GetAppSetting("MAP", "SPEEDUNIT", ((int)NewClientWpf.Util.SpeedUnit.Kilometers).ToString()).ToInt();
            SpeedUnitDesc = CommonHelper.GetSpeedUnit(SpeedUnit);

            // Only the first non-null result is taken. Later calls leave CurrentData, the snapshot
            // and the device ID unchanged.
            if (param == null || HasLoaded)
            {
                return;
            }
            HasLoaded = true;
            _devId = param.DevId;
            // IsNewJt2019 is updated only when DeviceManager knows the device. Otherwise it keeps
            // its previous value, and that value decides which save path runs.
            var device = DeviceManager.Instance.GetDevice(_devId);
            if (device != null)
            {
                IsNewJt2019 = device.DevType == (int)DevTypes.AtsCar;
            }
            CurrentData.DistanceDefault = param.Data.Jt808ParamSetting.DistanceDefault;
            CurrentData.DistanceWhenNotLoggedIn = param.Data.Jt808ParamSetting.DistanceWhenNotLoggedIn;
            CurrentData.DistanceWhenSleep = param.Data.Jt808ParamSetting.DistanceWhenSleep;
            CurrentData.DistanceWhenEmergence = param.Data.Jt808ParamSetting.DistanceWhenEmergence;
            CurrentData.InflectionPointAnglur = param.Data.Jt808ParamSetting.InflectionPointAnglur;
            CurrentData.IntervalDefault = param.Data.Jt808ParamSetting.IntervalDefault;
            CurrentData.IntervalWhenEmergence = param.Data.Jt808ParamSetting.IntervalWhenEmergence;
            CurrentData.IntervalWhenNotLoggedIn = param.Data.Jt808ParamSetting.IntervalWhenNotLoggedIn;
            CurrentData.IntervalWhenSleep = param.Data.Jt808ParamSetting.IntervalWhenSleep;
            CurrentData.LocationReportingBasis = param.Data.Jt808ParamSetting.LocationReportingBasis;
            CurrentData.LocationReportingStrategy = param.Data.Jt808ParamSetting.LocationReportingStrategy;
            CurrentData.MaxContinousDrivingTime = param.Data.Jt808ParamSetting.MaxContinousDrivingTime;
            CurrentData.OverSpeedWarningDeviations = param.Data.Jt808ParamSetting.OverSpeedWarnningDeviations;
            CurrentData.FatigueDrivingWarningDeviations = param.Data.Jt808ParamSetting.FatigueDrivingWarnningDeviations;
            CurrentData.MaxDrivingTime = param.Data.Jt808ParamSetting.MaxDrivingTime;
            CurrentData.MaxParkingTime = param.Data.Jt808ParamSetting.MaxParkingTime;
            CurrentData.MaxSpeed = param.Data.Jt808ParamSetting.MaxSpeed;
            CurrentData.MinRestTime = param.Data.Jt808ParamSetting.MinRestTime;
            CurrentData.OdometerReadings = param.Data.Jt808ParamSetting.OdometerReadings;
            CurrentData.OverSpeedDuration = param.Data.Jt808ParamSetting.OverSpeedDuration;
            // The collision word is split: the low 8 bits become CollisionTime, and the rest,
            // shifted down by 8, becomes CollisionAcceleration. For example, 0x0A05 gives time 5
            // and acceleration 10.
            CurrentData.CollisionTime = param.Data.Jt808ParamSetting.CollisionAlarmParamSet & 0x00ff;
            CurrentData.CollisionAcceleration = param.Data.Jt808ParamSetting.CollisionAlarmParamSet >> 8;
            CurrentData.RollAlarmParamSet = param.Data.Jt808ParamSetting.RollAlarmParamSet;
            // Each photo-control word holds a 16-bit mask in bits 0 to 15, a unit flag in bit 16
            // and the interval from bit 17 up. For 0x00060003 the mask is 3, the unit is 0 and the
            // interval is 3. The distance word below uses the same layout.
            CurrentData.FixTimeTakePhoto = param.Data.Jt808ParamSetting.ControlForTakePhotoOnTime & 0x0000ffff;
            // >> binds tighter than &, so the word is shifted first and then masked down to one
            // bit.
            CurrentData.FixTimeTakePhotoUnit = param.Data.Jt808ParamSetting.ControlForTakePhotoOnTime >> 16 & 0x0001;
            CurrentData.FixTimeTakePhotoInterval = param.Data.Jt808ParamSetting.ControlForTakePhotoOnTime >> 17;
            CurrentData.FixDistanceTakePhoto = param.Data.Jt808ParamSetting.ControlForTakePhotoOnDistance & 0x0000ffff;
            CurrentData.FixDistanceTakePhotoUnit = param.Data.Jt808ParamSetting.ControlForTakePhotoOnDistance >> 16 & 0x0001;
            CurrentData.FixDistanceTakePhotoInterval = param.Data.Jt808ParamSetting.ControlForTakePhotoOnDistance >> 17;
            CurrentData.FullLoad = param.Data.Jt808ParamSetting.FullLoad;
            CurrentData.OverLoad = param.Data.Jt808ParamSetting.OverLoad;
            CurrentData.SeriousLoad = param.Data.Jt808ParamSetting.SeriousLoad;
            // The snapshot is taken last, after every field is filled, so what OnRefresh restores
            // matches what was loaded.
            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        /// Sets one bit of the timed-photo mask. The parameter counts from 1, so bitIndex 1 is
        /// passed to BitHelper as index 0. The result is cast back to uint for storage.
        /// </summary>
        private void OnSetFixTimeTakePhoto(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            CurrentData.FixTimeTakePhoto = (uint)BitHelper.BitSet(bitIndex.Value - 1, CurrentData.FixTimeTakePhoto);
        }

        /// <summary>
        /// Clears one bit of the timed-photo mask, using the same one-based index as the set
        /// command.
        /// </summary>
        private void OnClearFixTimeTakePhoto(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            CurrentData.FixTimeTakePhoto = (uint)BitHelper.BitClear(bitIndex.Value - 1, CurrentData.FixTimeTakePhoto);
        }

        /// <summary>
        /// Sets one bit of the distance photo mask, with the same one-based indexing as the timed
        /// version.
        /// </summary>
        private void OnSetFixDistanceTakePhoto(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            CurrentData.FixDistanceTakePhoto = (uint)BitHelper.BitSet(bitIndex.Value - 1, CurrentData.FixDistanceTakePhoto);
        }

        /// <summary>
        /// Clears one bit of the distance photo mask, using the same one-based index.
        /// </summary>
        private void OnClearFixDistanceTakePhoto(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            CurrentData.FixDistanceTakePhoto = (uint)BitHelper.BitClear(bitIndex.Value - 1, CurrentData.FixDistanceTakePhoto);
        }

        /// <summary>
        /// Discards edits by copying the loaded snapshot back into CurrentData. The bound object
        /// remains the same instance.
        /// </summary>
        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        /// Saves to the single loaded device, and IsNewJt2019 picks the packing path. If LoadParams
        /// never ran, the list holds one null ID rather than being empty.
        /// </summary>
        public override void OnSave()
        {
            var devs = new List<string> { _devId };
            if (IsNewJt2019)
            {
                SaveToJt2019Device(devs);
            }
            else
            {
                SaveToDevice(devs);
            }
        }

        /// <summary>
        /// Shows the device picker with check boxes and online devices only. The chosen nodes
        /// arrive later in SaveToMultiDevice, so no save happens during this call.
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        /// <summary>
        /// Uses the NodeId of each selected node as a device ID. The save path is still chosen by
        /// IsNewJt2019 of the loaded device and applies to every selected device.
        /// </summary>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var devs = devices.Select(d => d.NodeId).ToList();

            if (IsNewJt2019)
            {
                SaveToJt2019Device(devs);
            }
            else
            {
                SaveToDevice(devs);
            }
        }

        /// <summary>
        /// Sends the plain parameter set without the collision, roll and photo fields, which only
        /// the 2019 request carries.
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            // The base OnSave runs first. Every later exit clears IsBusy, including the early
            // return for a null or empty list.
            base.OnSave();
            if (devs?.Any() != true)
            {
                IsBusy = false;
                return;
            }
            // The IDs are joined with commas and the trailing comma is trimmed, so a and b give
            // "a,b".
            var devIds = new StringBuilder();
            devs.ForEach(dev =>
            {
                devIds.Append(dev + ",");
            });
            var sendModel =
                new SetDevParamRequestModel<VehicleParamModel>
                {
                    Cmd = "setParam",
                    DevIds = devIds.ToString().Trim(','),
                    Params = new VehicleParamModel
                    {
                        DistanceDefault = CurrentData.DistanceDefault,
                        DistanceWhenNotLoggedIn = CurrentData.DistanceWhenNotLoggedIn,
                        DistanceWhenSleep = CurrentData.DistanceWhenSleep,
                        DistanceWhenEmergence = CurrentData.DistanceWhenEmergence,
                        InflectionPointAnglur = CurrentData.InflectionPointAnglur,
                        IntervalDefault = CurrentData.IntervalDefault,
                        IntervalWhenEmergence = CurrentData.IntervalWhenEmergence,
                        IntervalWhenNotLoggedIn = CurrentData.IntervalWhenNotLoggedIn,
                        IntervalWhenSleep = CurrentData.IntervalWhenSleep,
                        LocationReportingBasis = CurrentData.LocationReportingBasis,
                        LocationReportingStrategy = CurrentData.LocationReportingStrategy,
                        MaxContinousDrivingTime = CurrentData.MaxContinousDrivingTime,
                        MaxDrivingTime = CurrentData.MaxDrivingTime,
                        MaxParkingTime = CurrentData.MaxParkingTime,
                        MaxSpeed = CurrentData.MaxSpeed,
                        MinRestTime = CurrentData.MinRestTime,
                        OdometerReadings = CurrentData.OdometerReadings,
                        OverSpeedDuration = CurrentData.OverSpeedDuration,
                        OverSpeedWarnningDeviations = CurrentData.OverSpeedWarningDeviations,
                        FatigueDrivingWarnningDeviations = CurrentData.FatigueDrivingWarningDeviations,
                        FullLoad = CurrentData.FullLoad,
                        OverLoad = CurrentData.OverLoad,
                        SeriousLoad = CurrentData.SeriousLoad
                    }
                };
            // The first callback receives the response text. It reports success only when the text
            // parses to a CommonResultModel with ErrorCode 0; an unparsable reply or any other
            // code shows the failure tip. The second callback also clears IsBusy and reports
            // failure, so the busy state ends on either path.
            _jt808NetService.WebSocketRequest(sendModel, p =>
            {
                // 设置成功
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30 * 1000);
        }

        /// <summary>
        /// Sends the full 2019 parameter set, including the words rebuilt from the separate fields
        /// in the reverse of LoadParams.
        /// </summary>
        private void SaveToJt2019Device(List<string> devs)
        {
            base.OnSave();
            if (devs?.Any() != true)
            {
                IsBusy = false;
                return;
            }
            var devIds = new StringBuilder();
            devs.ForEach(dev =>
            {
                devIds.Append(dev + ",");
            });

            // 碰撞报警参数
            long collisionAlarmParamSet = 0L;
            // Starting from zero, the right shift yields 0, so this line places
            // CollisionAcceleration in bits 8 and up. The next XOR fills the low byte with
            // CollisionTime. Acceleration 10 and time 5 give 0x0A05, the word LoadParams splits.
            // The round trip holds while CollisionTime fits in 8 bits.
            collisionAlarmParamSet = (collisionAlarmParamSet >> 8) ^ (CurrentData.CollisionAcceleration << 8);
            collisionAlarmParamSet ^= CurrentData.CollisionTime;

            // 拍照相关参数
            long controlForTakePhotoOnTime = 0L;
            long controlForTakePhotoOnDistance = 0L;
            // Rebuilds the word in the layout LoadParams reads. The interval goes to bit 17 and
            // up. The next line shifts down one position, XORs the unit into what becomes bit 16
            // and shifts back, and the final XOR fills the 16-bit mask. Interval 3, unit 0 and
            // mask 3 give 0x00060003. The XORs combine bits like OR only while the unit is 0 or 1
            // and the mask fits in 16 bits.
            controlForTakePhotoOnTime = ((controlForTakePhotoOnTime >> 17) ^ CurrentData.FixTimeTakePhotoInterval) << 17;
            controlForTakePhotoOnTime = ((controlForTakePhotoOnTime >> 16) ^ CurrentData.FixTimeTakePhotoUnit) << 16;
            controlForTakePhotoOnTime ^= CurrentData.FixTimeTakePhoto;
            // Packs the distance word the same way from the distance fields.
            controlForTakePhotoOnDistance = ((controlForTakePhotoOnDistance >> 17) ^ CurrentData.FixDistanceTakePhotoInterval) << 17;
            controlForTakePhotoOnDistance = ((controlForTakePhotoOnDistance >> 16) ^ CurrentData.FixDistanceTakePhotoUnit) << 16;
            controlForTakePhotoOnDistance ^= CurrentData.FixDistanceTakePhoto;

            // The longs are cast to uint in the request, so any bits above bit 31 are dropped.
            var sendModel = new SetDevParamRequestModel<Jt2019VehicleParamModel>
            {
                Cmd = "setParam",
                DevIds = devIds.ToString().Trim(','),
                Params = new Jt2019VehicleParamModel
                {
                    DistanceDefault = CurrentData.DistanceDefault,
                    DistanceWhenNotLoggedIn = CurrentData.DistanceWhenNotLoggedIn,
                    DistanceWhenSleep = CurrentData.DistanceWhenSleep,
                    DistanceWhenEmergence = CurrentData.DistanceWhenEmergence,
                    InflectionPointAnglur = CurrentData.InflectionPointAnglur,
                    IntervalDefault = CurrentData.IntervalDefault,
                    IntervalWhenEmergence = CurrentData.IntervalWhenEmergence,
                    IntervalWhenNotLoggedIn = CurrentData.IntervalWhenNotLoggedIn,
                    IntervalWhenSleep = CurrentData.IntervalWhenSleep,
                    LocationReportingBasis = CurrentData.LocationReportingBasis,
                    LocationReportingStrategy = CurrentData.LocationReportingStrategy,
                    MaxContinousDrivingTime = CurrentData.MaxContinousDrivingTime,
                    MaxDrivingTime = CurrentData.MaxDrivingTime,
                    MaxParkingTime = CurrentData.MaxParkingTime,
                    MaxSpeed = CurrentData.MaxSpeed,
                    MinRestTime = CurrentData.MinRestTime,
                    OdometerReadings = CurrentData.OdometerReadings,
                    OverSpeedDuration = CurrentData.OverSpeedDuration,
                    OverSpeedWarnningDeviations = CurrentData.OverSpeedWarningDeviations,
                    FatigueDrivingWarnningDeviations = CurrentData.FatigueDrivingWarningDeviations,

                    // 碰撞报警参数设置
                    CollisionAlarmParamSet = (uint)collisionAlarmParamSet,

                    // ROLL报警参数设置
                    RollAlarmParamSet = CurrentData.RollAlarmParamSet,

                    // 开启拍照相关参数
                    ControlForTakePhotoOnTime = (uint)controlForTakePhotoOnTime,
                    ControlForTakePhotoOnDistance = (uint)controlForTakePhotoOnDistance,

                    FullLoad = CurrentData.FullLoad,
                    OverLoad = CurrentData.OverLoad,
                    SeriousLoad = CurrentData.SeriousLoad
                }
            };
            // Handles the response as SaveToDevice does: ErrorCode 0 means success, and any other
            // code or an unparsable reply means failure.
            _jt808NetService.WebSocketRequest(sendModel, p =>
            {
                // 设置成功
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30 * 1000);
        }
    }
}
