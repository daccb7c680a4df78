/*
 * Edits a JT808 device's alarm parameters: five 32-bit masks (alarm enable, SMS, snapshot,
 * snapshot storage, key), a fence radius, an optional driving-forbid window and, for AtsCar
 * devices, an illegal-driving time range. LoadParams fills CurrentData and the five checkbox lists
 * from a query result once, then snapshots the loaded values into _defaultConfig so OnRefresh can
 * restore them. Checkbox rows do not write the masks themselves; SetAlarmCommand and
 * ClearAlarmCommand change one position per row in the mask chosen by the row's EnableType. Saving
 * builds one of four payload shapes, picked by IsNewJt2019 and ShowDrivingForbid, and sends it
 * through the JT808 service's WebSocket request, reporting the outcome with a tip event.
 */
namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Input;
    using CommonServiceLocator;
    using NewClientWpf.Infrastructure;
    using NewClientWpf.Infrastructure.CommonStructs;
    using NewClientWpf.Infrastructure.Interfaces;
    using NewClientWpf.Model;
    using NewClientWpf.Model.JsonModel;
    using Model.Jt808;
    using NewClientWpf.PubStubEvents;
    using NewClientWpf.Util.Extensions;
    using Prism.Commands;
    using Prism.Events;
    using NewClientWpf.Service;
    using NewClientWpf.Util;

    public class JtAlarmSettingViewModel : JtParamSetBaseViewModel
    {
        /// <summary>
        /// Copy of CurrentData taken at the end of LoadParams; OnRefresh copies it back, so it
        /// holds the device's values rather than the form's edits. Before LoadParams runs it is
        /// just a freshly constructed model.
        /// </summary>
        private readonly JtAlarmModel _defaultConfig;
        /// <summary>
        /// Device id from the LoadParams call; OnSave targets only this device. It is null until
        /// LoadParams runs.
        /// </summary>
        private string _devId;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;
        /// <summary>
        /// Backing field for ShowDrivingForbid: LoadParams sets it to true only when the result
        /// carries a DrivingForbid block, and it decides whether saved payloads include
        /// DrivingForbid. Nothing in this class sets it back to false.
        /// </summary>
        private bool _showDrivingForbid;

        /// <summary>
        /// Services come from the service locator; the data sources and commands are built here so
        /// bindings exist before LoadParams supplies values.
        /// </summary>
        public JtAlarmSettingViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtAlarmModel();
            CurrentData = new JtAlarmModel();

            InitDataSource();
            InitCommand();
        }

        /// <summary>
        /// One instance for the view model's lifetime, since it has only a getter; loading and
        /// refreshing overwrite its members instead of replacing it, so bindings to it stay valid.
        /// </summary>
        public JtAlarmModel CurrentData { get; }

        public bool ShowDrivingForbid
        {
            get { return _showDrivingForbid; }
            set { Set(() => ShowDrivingForbid, ref _showDrivingForbid, value); }
        }

        /// <summary>
        /// Disable/Enable choices with string values "0" and "1", labelled through resource keys.
        /// </summary>
        public List<KeyValueModel> SwitchDataSource { get; set; }

        public ObservableCollection<JtAlarmTypeModel> EnableAlarmDataSource { get; set; }

        public ObservableCollection<JtAlarmTypeModel> EnableAlarmSmsDataSource { get; set; }

        public ObservableCollection<JtAlarmTypeModel> EnableAlarmSnapshotDataSource { get; set; }

        public ObservableCollection<JtAlarmTypeModel> EnableAlarmSnapshotStorageDataSource { get; set; }

        public ObservableCollection<JtAlarmTypeModel> EnableKeyDataSource { get; set; }

        public ICommand SetAlarmCommand { get; set; }

        public ICommand ClearAlarmCommand { get; set; }

        /// <summary>
        /// Builds five lists of 31 rows, alarm types 0 to 30, that differ only in EnableType: 0
        /// alarm enable, 1 SMS, 2 snapshot, 3 snapshot storage, 4 key. OnSetAlarm and OnClearAlarm
        /// use EnableType to pick the mask, so each row must sit in the list matching its
        /// EnableType. All rows start unchecked until LoadParams or OnRefresh applies a mask. No
        /// row has AlarmType 31, so the commands never change that position and it keeps whatever
        /// LoadParams supplied.
        /// </summary>
        private void InitDataSource()
        {
            SwitchDataSource = new List<KeyValueModel>
                               {
                                   new KeyValueModel {Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                                   new KeyValueModel {Name = ResourceHelper.FindKey("Enable"), Value = "1"}
                               };

            EnableAlarmDataSource = new ObservableCollection<JtAlarmTypeModel>();
            for (int i = 0; i < 31; i++)
            {
                var alarmTypeName = CommonHelper.GetJt808AlarmType(i);
                var model = new JtAlarmTypeModel
                            {
                                AlarmType = i,
                                AlarmName = alarmTypeName,
                                IsChecked = false,
                                EnableType = 0
                            };
                EnableAlarmDataSource.Add(model);
            }

            EnableAlarmSmsDataSource = new ObservableCollection<JtAlarmTypeModel>();
            for (int i = 0; i < 31; i++)
            {
                var alarmTypeName = CommonHelper.GetJt808AlarmType(i);
                var model = new JtAlarmTypeModel
                            {
                                AlarmType = i,
                                AlarmName = alarmTypeName,
                                IsChecked = false,
                                EnableType = 1
                            };
                EnableAlarmSmsDataSource.Add(model);
            }

            EnableAlarmSnapshotDataSource = new ObservableCollection<JtAlarmTypeModel>();
            for (int i = 0; i < 31; i++)
            {
                var alarmTypeName = CommonHelper.GetJt808AlarmType(i);
                var model = new JtAlarmTypeModel
                            {
                                AlarmType = i,
                                AlarmName = alarmTypeName,
                                IsChecked = false,
                                EnableType = 2
                            };
                EnableAlarmSnapshotDataSource.Add(model);
            }

            EnableAlarmSnapshotStorageDataSource = new ObservableCollection<JtAlarmTypeModel>();
            for (int i = 0; i < 31; i++)
            {
                var alarmTypeName = CommonHelper.GetJt808AlarmType(i);
                var model = new JtAlarmTypeModel
                            {
                                AlarmType = i,
                                AlarmName = alarmTypeName,
                                IsChecked = false,
                                EnableType = 3
                            };
                EnableAlarmSnapshotStorageDataSource.Add(model);
            }

            EnableKeyDataSource = new ObservableCollection<JtAlarmTypeModel>();
            for (int i = 0; i < 31; i++)
            {
                var alarmTypeName = CommonHelper.GetJt808AlarmType(i);
                var model = new JtAlarmTypeModel
                            {
                                AlarmType = i,
                                AlarmName = alarmTypeName,
                                IsChecked = false,
                                EnableType = 4
                            };
                EnableKeyDataSource.Add(model);
            }
        }

        /// <summary>
        /// Both commands receive the row itself as their parameter.
        /// </summary>
        private void InitCommand()
        {
            SetAlarmCommand = new DelegateCommand<JtAlarmTypeModel>(OnSetAlarm);
            ClearAlarmCommand = new DelegateCommand<JtAlarmTypeModel>(OnClearAlarm);
        }

        /// <summary>
        /// Passes the row's AlarmType and the mask chosen by EnableType to BitHelper.BitSet and
        /// casts the result back to uint. For example, a row with AlarmType 3 and EnableType 1
        /// updates EnableAlarmSmsMask. A null row, or an EnableType outside 0 to 4, changes
        /// nothing. The row's IsChecked is not touched here; only the mask is, and the mask is what
        /// gets saved.
        /// </summary>
        private void OnSetAlarm(JtAlarmTypeModel model)
        {
            if (model == null)
                return;

            if (model.EnableType == 0)
                CurrentData.EnableAlarmMask =
                    (uint) (BitHelper.BitSet(model.AlarmType, CurrentData.EnableAlarmMask));
            else if (model.EnableType == 1)
                CurrentData.EnableAlarmSmsMask =
                    (uint) (BitHelper.BitSet(model.AlarmType, CurrentData.EnableAlarmSmsMask));
            else if (model.EnableType == 2)
                CurrentData.EnableAlarmSnapshotMask =
                    (uint) (BitHelper.BitSet(model.AlarmType, CurrentData.EnableAlarmSnapshotMask));
            else if (model.EnableType == 3)
                CurrentData.EnableAlarmSnapshotStorageMask =
                    (uint) (BitHelper.BitSet(model.AlarmType, CurrentData.EnableAlarmSnapshotStorageMask));
            else if (model.EnableType == 4)
                CurrentData.EnableKeyMask = (uint) (BitHelper.BitSet(model.AlarmType, CurrentData.EnableKeyMask));
        }

        /// <summary>
        /// Mirror of OnSetAlarm using BitHelper.BitClear, with the same rules for null rows and
        /// EnableType.
        /// </summary>
        private void OnClearAlarm(JtAlarmTypeModel model)
        {
            if (model == null)
                return;

            if (model.EnableType == 0)
                CurrentData.EnableAlarmMask =
                    (uint) (BitHelper.BitClear(model.AlarmType, CurrentData.EnableAlarmMask));
            else if (model.EnableType == 1)
                CurrentData.EnableAlarmSmsMask =
                    (uint) (BitHelper.BitClear(model.AlarmType, CurrentData.EnableAlarmSmsMask));
            else if (model.EnableType == 2)
                CurrentData.EnableAlarmSnapshotMask =
                    (uint) (BitHelper.BitClear(model.AlarmType, CurrentData.EnableAlarmSnapshotMask));
            else if (model.EnableType == 3)
                CurrentData.EnableAlarmSnapshotStorageMask =
                    (uint) (BitHelper.BitClear(model.AlarmType, CurrentData.EnableAlarmSnapshotStorageMask));
            else if (model.EnableType == 4)
                CurrentData.EnableKeyMask = (uint) (BitHelper.BitClear(model.AlarmType, CurrentData.EnableKeyMask));
        }

        /// <summary>
        /// Publishes the message through ShowTipEvent for whatever subscriber displays it.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                                                              {
                                                                  Message = message
                                                              });
        }

        /// <summary>
        /// Loads at most once: a null param, or HasLoaded already true, returns without changes.
        /// Each mask is copied into CurrentData and then pushed into its checkbox list, so masks
        /// and rows agree after loading. IsNewJt2019 is set only when DeviceManager knows the
        /// device; otherwise it keeps its prior value.
        /// </summary>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            if (param == null || HasLoaded)
                return;

            HasLoaded = true;
            _devId = param.DevId;
            var device = DeviceManager.Instance.GetDevice(_devId);
            if (device != null)
            {
                // AtsCar devices are saved with the 2019 payload, which also carries
                // IllegalDriving.
                IsNewJt2019 = device.DevType == (int)DevTypes.AtsCar;
            }

            // Today at midnight; the illegal-driving times are built on it because only hour and
            // minute are kept.
            var today = DateTime.Now.Date;
            CurrentData.EnableAlarmMask = param.Data.Jt808ParamSetting.AlarmMask;
            LoadEnableAlarm(CurrentData.EnableAlarmMask);
            CurrentData.EnableAlarmSmsMask = param.Data.Jt808ParamSetting.AlarmSmsMask;
            LoadEnableAlarmSms(CurrentData.EnableAlarmSmsMask);
            CurrentData.EnableAlarmSnapshotMask = param.Data.Jt808ParamSetting.AlarmSnapshotMask;
            LoadEnableAlarmSnapshot(CurrentData.EnableAlarmSnapshotMask);
            CurrentData.EnableAlarmSnapshotStorageMask = param.Data.Jt808ParamSetting.AlarmSnapshotStorageMask;
            LoadEnableAlarmSnapshotStorage(CurrentData.EnableAlarmSnapshotStorageMask);
            CurrentData.EnableKeyMask = param.Data.Jt808ParamSetting.KeyMask;
            LoadEnableKey(CurrentData.EnableKeyMask);
            CurrentData.FenceRadius = param.Data.Jt808ParamSetting.FenceRadius;

            // A DrivingForbid block in the result also turns on ShowDrivingForbid, which makes
            // later saves send the block back.
            if (param.Data.Jt808ParamSetting.DrivingForbid != null)
            {
                ShowDrivingForbid = true;
                CurrentData.DrivingForbidSwitch = param.Data.Jt808ParamSetting.DrivingForbid.Switch;
                // Expects "hh:mm:ss", so "22:30:00" gives today at 22:30. If parsing fails,
                // StartTime keeps its earlier value instead of being reset.
                if (TimeSpan.TryParseExact(param.Data.Jt808ParamSetting.DrivingForbid.StartTime,
                                           @"hh\:mm\:ss", null, out var start))
                {
                    CurrentData.StartTime = DateTime.Now.Date.Add(start);
                }

                // Same rule for EndTime: a failed parse leaves it unchanged.
                if (TimeSpan.TryParseExact(param.Data.Jt808ParamSetting.DrivingForbid.EndTime,
                                           @"hh\:mm\:ss", null, out var end))
                {
                    CurrentData.EndTime = DateTime.Now.Date.Add(end);
                }
            }

            // With no range, both illegal-driving times become today at midnight, which a 2019
            // save sends as "00:00-00:00".
            if (string.IsNullOrEmpty(param.Data.Jt808ParamSetting.IllegalDriving))
            {
                CurrentData.IllegalStartTime = today;
                CurrentData.IllegalEndTime = today;
            }
            else
            {
                // Expects "start-end", for example "08:30-17:00". Any other number of parts leaves
                // both times unchanged.
                var times = param.Data.Jt808ParamSetting.IllegalDriving.Split('-');
                if (times.Length == 2)
                {
                    // The return values are ignored: on a failed parse the out value is
                    // TimeSpan.Zero, so that time becomes midnight. Only hours and minutes are
                    // carried over, matching the HH:mm format used when saving.
                    TimeSpan.TryParseExact(times[0], "g", CultureInfo.CurrentCulture, out var start);
                    TimeSpan.TryParseExact(times[1], "g", CultureInfo.CurrentCulture, out var end);
                    CurrentData.IllegalStartTime = today.AddHours(start.Hours).AddMinutes(start.Minutes);
                    CurrentData.IllegalEndTime = today.AddHours(end.Hours).AddMinutes(end.Minutes);
                }
            }
            
            // Must run after every field of CurrentData is set, so the snapshot that OnRefresh
            // restores is complete.
            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        /// Sets each row's IsChecked from BitHelper.BitGet with the row's AlarmType and the given
        /// mask. The four methods below do the same for their own lists; each must be given the
        /// mask whose EnableType matches its list.
        /// </summary>
        private void LoadEnableAlarm(uint enableAlarm)
        {
            foreach (var model in EnableAlarmDataSource)
            {
                model.IsChecked = BitHelper.BitGet(model.AlarmType, enableAlarm);
            }
        }

        private void LoadEnableAlarmSms(uint enableAlarm)
        {
            foreach (var model in EnableAlarmSmsDataSource)
            {
                model.IsChecked = BitHelper.BitGet(model.AlarmType, enableAlarm);
            }
        }

        private void LoadEnableAlarmSnapshot(uint enableAlarm)
        {
            foreach (var model in EnableAlarmSnapshotDataSource)
            {
                model.IsChecked = BitHelper.BitGet(model.AlarmType, enableAlarm);
            }
        }

        private void LoadEnableAlarmSnapshotStorage(uint enableAlarm)
        {
            foreach (var model in EnableAlarmSnapshotStorageDataSource)
            {
                model.IsChecked = BitHelper.BitGet(model.AlarmType, enableAlarm);
            }
        }

        private void LoadEnableKey(uint enableAlarm)
        {
            foreach (var model in EnableKeyDataSource)
            {
                model.IsChecked = BitHelper.BitGet(model.AlarmType, enableAlarm);
            }
        }

        /// <summary>
        /// Discards edits by copying the snapshot back into CurrentData, then reapplies the five
        /// masks to the checkbox lists, because the rows' IsChecked values are not derived from the
        /// masks on their own. Before LoadParams the snapshot is a freshly constructed model.
        /// </summary>
        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);

            LoadEnableAlarm(CurrentData.EnableAlarmMask);
            LoadEnableAlarmSms(CurrentData.EnableAlarmSmsMask);
            LoadEnableAlarmSnapshot(CurrentData.EnableAlarmSnapshotMask);
            LoadEnableAlarmSnapshotStorage(CurrentData.EnableAlarmSnapshotStorageMask);
            LoadEnableKey(CurrentData.EnableKeyMask);
        }

        /// <summary>
        /// Saves only to the device from LoadParams; IsNewJt2019 picks the 2019 payload, which also
        /// carries IllegalDriving.
        /// </summary>
        public override void OnSave()
        {
            var devs = new List<string> {_devId};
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
        /// Opens the device picker with multi-select, showing only online devices, and passes
        /// SaveToMultiDevice as its callback.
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
        /// Each node's NodeId is used as the device id. The payload type still follows IsNewJt2019
        /// of the device loaded here, so every selected device receives the same shape.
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
        /// base.OnSave runs first; a null or empty list then resets IsBusy and sends nothing. Ids
        /// are joined with commas and the outer commas trimmed, so ["A","B"] gives "A,B". The
        /// payload always holds the five current masks and FenceRadius. DrivingForbid is added only
        /// when ShowDrivingForbid is true, with times in 24-hour HH:mm:ss form.
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            var request = new SetDevParamRequestModel<AlarmParamModel>
                          {
                              Cmd = "setParam",
                              DevIds = devIds.ToString().Trim(',')
                          };
            if (ShowDrivingForbid)
            {
                request.Params = new AlarmParamModelWithDrivingForbid
                                 {
                                     AlarmMask = CurrentData.EnableAlarmMask,
                                     AlarmSmsMask = CurrentData.EnableAlarmSmsMask,
                                     AlarmSnapshotMask = CurrentData.EnableAlarmSnapshotMask,
                                     AlarmSnapshotStorageMask = CurrentData.EnableAlarmSnapshotStorageMask,
                                     KeyMask = CurrentData.EnableKeyMask,
                                     FenceRadius = CurrentData.FenceRadius,
                                     DrivingForbid = new DrivingForbidModel
                                                     {
                                                         Switch = CurrentData.DrivingForbidSwitch,
                                                         StartTime = CurrentData.StartTime.ToString("HH:mm:ss"),
                                                         EndTime = CurrentData.EndTime.ToString("HH:mm:ss")
                                                     }
                                 };
            }
            else
            {
                request.Params = new AlarmParamModel
                                 {
                                     AlarmMask = CurrentData.EnableAlarmMask,
                                     AlarmSmsMask = CurrentData.EnableAlarmSmsMask,
                                     AlarmSnapshotMask = CurrentData.EnableAlarmSnapshotMask,
                                     AlarmSnapshotStorageMask = CurrentData.EnableAlarmSnapshotStorageMask,
                                     KeyMask = CurrentData.EnableKeyMask,
                                     FenceRadius = CurrentData.FenceRadius
                                 };
            }

            // Success needs a parseable reply with ErrorCode 0; anything else shows the failure
            // tip. The second callback runs when no reply arrives within 30000 ms, and it also
            // resets IsBusy.
            _jt808NetService.WebSocketRequest(request, p =>
            {
                IsBusy = false;
                var resultModel = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (resultModel != null && resultModel.ErrorCode == 0)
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
            }, 30000);
        }

        /// <summary>
        /// Same flow as SaveToDevice, but with the 2019 payload types, which always include
        /// IllegalDriving as "HH:mm-HH:mm"; 08:30 to 17:00 gives "08:30-17:00". DrivingForbid is
        /// still added only when ShowDrivingForbid is true.
        /// </summary>
        private void SaveToJt2019Device(List<string> devs)
        {
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            var request = new SetDevParamRequestModel<Jt2019AlarmParamModel>
                          {
                              Cmd = "setParam",
                              DevIds = devIds.ToString().Trim(',')
                          };
            if (ShowDrivingForbid)
            {
                request.Params = new Jt2019AlarmParamModelWithDrivingForbid
                                 {
                                     AlarmMask = CurrentData.EnableAlarmMask,
                                     AlarmSmsMask = CurrentData.EnableAlarmSmsMask,
                                     AlarmSnapshotMask = CurrentData.EnableAlarmSnapshotMask,
                                     AlarmSnapshotStorageMask = CurrentData.EnableAlarmSnapshotStorageMask,
                                     KeyMask = CurrentData.EnableKeyMask,
                                     FenceRadius = CurrentData.FenceRadius,
                                     IllegalDriving =
                                         $"{CurrentData.IllegalStartTime:HH:mm}-{CurrentData.IllegalEndTime:HH:mm}",
                                     DrivingForbid = new DrivingForbidModel
                                                     {
                                                         Switch = CurrentData.DrivingForbidSwitch,
                                                         StartTime = CurrentData.StartTime.ToString("HH:mm:ss"),
                                                         EndTime = CurrentData.EndTime.ToString("HH:mm:ss")
                                                     }
                                 };
            }
            else
            {
                request.Params = new Jt2019AlarmParamModel
                                 {
                                     AlarmMask = CurrentData.EnableAlarmMask,
                                     AlarmSmsMask = CurrentData.EnableAlarmSmsMask,
                                     AlarmSnapshotMask = CurrentData.EnableAlarmSnapshotMask,
                                     AlarmSnapshotStorageMask = CurrentData.EnableAlarmSnapshotStorageMask,
                                     KeyMask = CurrentData.EnableKeyMask,
                                     FenceRadius = CurrentData.FenceRadius,
                                     IllegalDriving =
                                         $"{CurrentData.IllegalStartTime:HH:mm}-{CurrentData.IllegalEndTime:HH:mm}"
                                 };
            }

            // Reply and timeout handling matches SaveToDevice: a parseable reply with ErrorCode 0
            // shows success, and any other reply or a 30000 ms timeout shows failure; both paths
            // reset IsBusy.
            _jt808NetService.WebSocketRequest(request, p =>
            {
                IsBusy = false;
                var resultModel = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (resultModel != null && resultModel.ErrorCode == 0)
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
            }, 30000);
        }
    }
}
