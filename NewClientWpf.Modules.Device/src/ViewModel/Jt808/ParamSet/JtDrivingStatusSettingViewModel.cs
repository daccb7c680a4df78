/*
 * Provides the view model for the driving-status parameter page of a JT808 device. The constructor
 * resolves the network and event services and builds the selector option lists. LoadParams fills
 * CurrentData from a DrivingStatusJtParamResultModel and keeps a copy in _defaultConfig that
 * OnRefresh restores. OnSave sends the current values to the loaded device. OnSaveToMultiDevice
 * asks the device picker for targets and sends the same values to each selected id in one request.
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
    public class JtDrivingStatusSettingViewModel : JtParamSetBaseViewModel
    {
        IJt808NetService _jt808NetService;
        IEventAggregator _eventAggregator;
        private string _devId;
        private readonly string _byteMaxString;
        /// <summary>
        /// Copy of the loaded values. It changes only at the end of a successful LoadParams and is
        /// read back by OnRefresh.
        /// </summary>
        private JtDrivingStatusModel _defaultConfig;

        /// <summary>
        /// Created once in the constructor. Later loads and refreshes only overwrite its members,
        /// so bindings keep pointing at the same instance.
        /// </summary>
        public JtDrivingStatusModel CurrentData { get; private set; }

        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }



        public JtDrivingStatusSettingViewModel()
        {
            // Computed once. The string "255" is then shared as the Value of the final option in
            // all three lists.
            _byteMaxString = byte.MaxValue.ToString();

            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtDrivingStatusModel();
            CurrentData = new JtDrivingStatusModel();

            InitDataSource();
        }

        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Adds entries 0 to 8, where the name and the value are the same digit. Together with
            // the 255 entry below, the list holds ten choices.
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

            TakePhotoResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = "1280*720",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "1920*1080",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name =  ResourceHelper.FindKey("MaxResolution"),
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString,
                }
            };

            // Resolution choices carry the values "1" to "5", followed by the 255 entry. Only the
            // Name strings are shown to the user.
            VideoRecordResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = "D1",
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = "WD1",
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = "720P",
                    Value = "3"
                },
                new KeyValueModel
                {
                    Name = "1080P",
                    Value = "4"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("MaxResolution"),
                    Value = "5"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = _byteMaxString,
                }
            };
        }

        private void ShowTip(String message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        /// <summary>
        /// Does nothing unless the argument is a DrivingStatusJtParamResultModel with non-null
        /// DrivingStatusParams. That check comes before HasLoaded, so an unusable result does not
        /// block a later load.
        /// </summary>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            var resultModel = param as DrivingStatusJtParamResultModel;

            if (resultModel?.DrivingStatusParams == null)
            {
                return;
            }

            // Only the first usable result is applied. While HasLoaded is true, repeated queries
            // leave CurrentData and the snapshot untouched.
            if (HasLoaded)
            {
                return;
            }

            HasLoaded = true;

            // Remembered for OnSave, which sends to this single id.
            _devId = param.DevId;

            CurrentData.DiffMemberClone(resultModel.DrivingStatusParams);

            // The snapshot is taken after CurrentData is filled. Reversing the two steps would
            // make OnRefresh restore an empty model.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string>() { _devId });
        }

        /// <summary>
        /// Delegates the choice of targets to the picker. Its Callback later runs SaveToMultiDevice
        /// with the selected DeviceNode list.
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

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var ids = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(ids);
        }

        /// <summary>
        /// base.OnSave is called before the empty check. Every path shown then resets IsBusy: the
        /// early return and both request callbacks.
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();

            // A null or empty list returns here, so no request is sent.
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Joins ids with a trailing comma, which the Trim(',') removes. For example, "12" and
            // "34" become "12,34".
            var devIds = new StringBuilder();
            devs.ForEach(dev =>
            {
                devIds.Append(dev + ",");
            });

            var setParam = new SetDevParamRequestModel<SetDrivingStatusParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetDrivingStatusParamsModel()
            };

            // Fills only the DrivingStatus member of the request parameters from CurrentData,
            // through DiffMemberClone.
            setParam.Params.DrivingStatus.DiffMemberClone(CurrentData);

            _jt808NetService.WebSocketRequest(setParam, p =>
            {
                IsBusy = false;
                var resultModel = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Success requires a deserialized result with ErrorCode 0. A null result or any
                // other code shows SaveFailed.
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
