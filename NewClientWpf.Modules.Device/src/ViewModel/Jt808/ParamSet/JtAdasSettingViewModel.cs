/*
 * Edits a device's ADAS settings and sends them to one or several devices, taking the speed unit
 * for display from the application settings. The constructor and LoadParams both read that unit;
 * LoadParams then copies AdasParams into CurrentData and snapshots it into _defaultConfig for
 * OnRefresh. Every choice list ends with an entry labelled by the Jt808NotModified resource whose
 * value is 255. SaveToDevice copies CurrentData into a new AdasParamsModel and sends it as a
 * setAdasProperties request, then reports the result through a tip event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtAdasSettingViewModel : JtParamSetBaseViewModel
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;
        private string _devId;
        /// <summary>
        /// byte.MaxValue as text, "255"; it is the value of the last entry in each list built by
        /// InitDataSource.
        /// </summary>
        private readonly string _byteMaxString;
        /// <summary>
        /// Snapshot of the values as loaded; OnRefresh copies it back into CurrentData.
        /// </summary>
        private JtAdasModel _defaultConfig;

        public JtAdasModel CurrentData { get; private set; }
        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        public JtAdasSettingViewModel()
        {
            _byteMaxString = byte.MaxValue.ToString();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            // Reads SPEEDUNIT from the MAP section, defaulting to the Kilometers value as text,
            // and converts it to int; SpeedUnitDesc is the matching label.
            SpeedUnit = _appSettingService.GetAppSetting("MAP", "SPEEDUNIT", ((int)NewClientWpf.Util.SpeedUnit.Kilometers).ToString()).ToInt();
            SpeedUnitDesc = CommonHelper.GetSpeedUnit(SpeedUnit);
            _defaultConfig = new JtAdasModel();
            CurrentData = new JtAdasModel();
            InitDataSource();
        }

        private int _speedUnit;

        public int SpeedUnit
        {
            get { return _speedUnit; }
            set { Set(() => SpeedUnit, ref _speedUnit, value); }
        }

        private string _speedUnitDesc;

        public string SpeedUnitDesc
        {
            get { return _speedUnitDesc; }
            set { Set(() => SpeedUnitDesc, ref _speedUnitDesc, value); }
        }

        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Volume choices 0 to 8 (i < 9), followed by the 255 entry, for ten items in all.
            for (int i = 0; i < 9; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel
                {
                    Name = i.ToString(),
                    Value = i.ToString()
                });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("Jt808NotModified"),
                Value = _byteMaxString
            });
            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name=ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"),Value="0"},
                new KeyValueModel{Name=ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"),Value="1"},
                new KeyValueModel{Name=ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"),Value="2"},
                new KeyValueModel
                {
                    Name=ResourceHelper.FindKey("Jt808NotModified"),
                    Value= _byteMaxString
                }
            };
            // Photo resolution values start at 1 and run to 6, followed by the 255 entry.
            TakePhotoResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name="352*288",Value="1"},
                new KeyValueModel{Name="704*288",Value="2"},
                new KeyValueModel{Name="704*576",Value="3"},
                new KeyValueModel{Name="640*480",Value="4"},
                new KeyValueModel{Name="1280*720",Value="5"},
                new KeyValueModel{Name="1920*1080",Value="6"},
                new KeyValueModel
                {
                    Name=ResourceHelper.FindKey("Jt808NotModified"),
                    Value= _byteMaxString
                }
            };
            // Video record resolution values run from 1 to 7, followed by the 255 entry.
            VideoRecordResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name="CIF",Value="1"},
                new KeyValueModel{Name="HD1",Value="2"},
                new KeyValueModel{Name="D1",Value="3"},
                new KeyValueModel{Name="WD1",Value="4"},
                new KeyValueModel{Name="VGA",Value="5"},
                new KeyValueModel{Name="720P",Value="6"},
                new KeyValueModel{Name="1080P",Value="7"},
                new KeyValueModel
                {
                    Name=ResourceHelper.FindKey("Jt808NotModified"),
                    Value= _byteMaxString
                }
            };
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            //重新加载单位设置
            SpeedUnit = _appSettingService.GetAppSetting("MAP", "SPEEDUNIT", ((int)NewClientWpf.Util.SpeedUnit.Kilometers).ToString()).ToInt();
            SpeedUnitDesc = CommonHelper.GetSpeedUnit(SpeedUnit);
            // Only an AdasJtParamResultModel carries AdasParams; a null param or any other result
            // type leaves temp null and returns below.
            var temp = param as AdasJtParamResultModel;
            if (temp?.AdasParams == null || HasLoaded) return;
            HasLoaded = true;
            _devId = param.DevId;

            // DiffMemberClone copies the received values into CurrentData, whose type differs from
            // the source; MemberClone then fills the snapshot from CurrentData.
            CurrentData.DiffMemberClone(temp.AdasParams);
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            //刷新
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string>(1) { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            List<string> devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();
            // A null or empty device list sends no request but still clears IsBusy.
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            var devIds = new StringBuilder();
            // Ids are joined with trailing commas and trimmed below, so devices "A" and "B" give
            // "A,B".
            devs.ForEach(dev => devIds.Append(dev + ","));
            var request = new SetDevParamRequestModel<AdasParamsModel>
            {
                Cmd = "setAdasProperties",
                DevIds = devIds.ToString().Trim(','),
                Params = new AdasParamsModel()
            };
            // Copies the edited values back into the device model type, including any 255 picked
            // from a list.
            request.Params.DiffMemberClone(CurrentData);
            // Both the failure path and the success path reset IsBusy.
            _jt808NetService.WebSocketRequest(request, p =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // A response that does not deserialize (null) or has a non-zero ErrorCode is
                // reported as a failed save.
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () => { IsBusy = false; ShowTip(ResourceHelper.FindKey("SaveFailed")); }, 30000);
        }
    }
}
