/*
 * Serves as the view model for DSM parameter editing on a JT808 device, and also exposes the speed
 * unit read from application settings so the view can label speed fields. The speed unit is read
 * in the constructor and read again on every LoadParams call. Parameter values move through three
 * steps: LoadParams fills CurrentData once and copies it into _defaultConfig, OnRefresh copies the
 * snapshot back, and SaveToDevice sends CurrentData under the "setDsmProperties" command.
 * Single-device saves use the id recorded at load; multi-device saves take ids from the device
 * picker's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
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
    public class JtDsmSettingViewModel : JtParamSetBaseViewModel
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Source of the speed-unit setting, which is read from section "MAP", key "SPEEDUNIT".
        /// </summary>
        private readonly IAppSettingService _appSettingService;
        private string _devId;
        private string _byteMaxString;
        /// <summary>
        /// Snapshot made at the end of a successful LoadParams, which OnRefresh copies back into
        /// CurrentData.
        /// </summary>
        private JtDsmModel _defaultConfig;
        private int _speedUnit;
        private string _speedUnitDesc;

        public JtDsmModel CurrentData { get; private set; }

        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        public JtDsmSettingViewModel()
        {
            _byteMaxString = byte.MaxValue.ToString();

            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();

            // Reads the stored speed unit, falling back to the integer of SpeedUnit.Kilometers as
            // text when the setting is absent, then converts it with ToInt(0).
            SpeedUnit = _appSettingService.GetAppSetting("MAP", "SPEEDUNIT", ((int)NewClientWpf.Util.SpeedUnit.Kilometers).ToString()).ToInt(0);
            // Derives the display text for the chosen unit from the numeric value just read.
            SpeedUnitDesc = CommonHelper.GetSpeedUnit(SpeedUnit);

            _defaultConfig = new JtDsmModel();
            CurrentData = new JtDsmModel();

            InitDataSource();
        }

        /// <summary>
        /// Written through the base class's Set helper, as are the other bound properties, so the
        /// view can refresh when the unit changes.
        /// </summary>
        public int SpeedUnit
        {
            get { return _speedUnit; }
            set { Set(()=>SpeedUnit, ref _speedUnit, value); }
        }

        public string SpeedUnitDesc
        {
            get { return _speedUnitDesc; }
            set { Set(()=>SpeedUnitDesc, ref _speedUnitDesc, value); }
        }

        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Adds volume values 0 to 8, each with its name equal to its value. The 255 entry
            // appended next brings the list to ten.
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

            // Photo strategy values run from "0" to "3", starting at zero unlike the resolution
            // lists, and are followed by "255" for the Jt808NotModified entry.
            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"),
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyInsertCard"),
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString
                }
            };

            // Values "1" to "6" are paired with the resolutions shown as names, and "255" comes
            // last.
            TakePhotoResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = "352*288",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "704*288",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = "704*576",
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = "640*480",
                    Value = "4"
                },
                new KeyValueModel
                {
                    Name = "1280*720",
                    Value = "5"
                },
                new KeyValueModel
                {
                    Name = "1920*1080",
                    Value = "6"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString
                }
            };

            // Recording resolution values run from "1" for CIF to "7" for 1080P, then "255". These
            // values differ from the recording list on the driver-related pages.
            VideoRecordResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = "CIF",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "HD1",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = "D1",
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = "WD1",
                    Value = "4"
                },
                new KeyValueModel
                {
                    Name = "VGA",
                    Value = "5"
                },
                new KeyValueModel
                {
                    Name = "720P",
                    Value = "6"
                },
                new KeyValueModel
                {
                    Name = "1080P",
                    Value = "7"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString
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

        /// <summary>
        /// Reads the speed unit again before any check, so a setting changed since construction is
        /// picked up even when the parameters are not reloaded.
        /// </summary>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            SpeedUnit = _appSettingService.GetAppSetting("MAP", "SPEEDUNIT", ((int)NewClientWpf.Util.SpeedUnit.Kilometers).ToString()).ToInt(0);
            SpeedUnitDesc = CommonHelper.GetSpeedUnit(SpeedUnit);

            // Continues only for a DsmJtParamResultModel with non-null DsmParams. Otherwise it
            // returns before HasLoaded is set, so a later valid result can still be applied.
            var resultModel = param as DsmJtParamResultModel;

            if (resultModel?.DsmParams == null)
            {
                return;
            }

            // After the first successful load, later results cannot replace CurrentData or the
            // snapshot while HasLoaded stays true.
            if (HasLoaded)
            {
                return;
            }
            HasLoaded = true;

            _devId = param.DevId;

            // CurrentData must be filled before the snapshot is copied on the next line; otherwise
            // OnRefresh would restore the empty model.
            CurrentData.DiffMemberClone(resultModel.DsmParams);

            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        /// Returns every field to the values captured at load, or to a new empty model if no load
        /// has succeeded yet.
        /// </summary>
        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string> { _devId });
        }

        /// <summary>
        /// Publishes the picker request with checking enabled and only online devices shown. The
        /// actual save runs only when the picker calls SaveToMultiDevice.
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
        /// Maps each selected DeviceNode to its NodeId and passes the list into the shared save
        /// path.
        /// </summary>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var ids = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(ids);
        }

        /// <summary>
        /// base.OnSave runs first. The empty-list return and both request callbacks each set IsBusy
        /// back to false.
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();

            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Each id is appended with a trailing comma, and the Trim(',') below removes the last
            // one. For example, "5" and "8" give "5,8".
            var devIds = new StringBuilder();
            devs.ForEach(dev =>
            {
                devIds.Append(dev + ",");
            });

            // Uses the "setDsmProperties" command, and the request parameters are a DsmParamsModel
            // itself rather than a wrapper with a nested member.
            var setParam = new SetDevParamRequestModel<DsmParamsModel>
            {
                Cmd = "setDsmProperties",
                DevIds = devIds.ToString().Trim(','),
                Params = new DsmParamsModel()
            };

            // The whole parameter object is filled from CurrentData through DiffMemberClone.
            setParam.Params.DiffMemberClone(CurrentData);

            _jt808NetService.WebSocketRequest(setParam, p =>
            {
                IsBusy = false;
                var resultModel = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Only a parsed result with ErrorCode 0 counts as success. A null result or any
                // nonzero code shows SaveFailed.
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
            }, 30000u);
        }
    }
}
