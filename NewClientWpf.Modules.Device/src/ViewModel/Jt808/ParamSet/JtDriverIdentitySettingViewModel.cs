/*
 * Backs an editing screen for a device's driver-identity parameter group. LoadParams accepts one
 * query result, fills CurrentData and copies it into _defaultConfig as a snapshot; OnRefresh
 * restores that snapshot, and the save commands send CurrentData to one or more devices. The
 * constructor builds the option lists for the view's selectors, and each list ends with an entry
 * whose value is 255. Saving to several devices publishes a device-selection event whose callback
 * leads into the same SaveToDevice path as a single save, and each outcome is reported only as a
 * published tip message.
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
    public class JtDriverIdentitySettingViewModel : JtParamSetBaseViewModel
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        private string _devId;
        /// <summary>
        /// Holds "255", the text of byte.MaxValue, which InitDataSource uses as the Value of the
        /// last entry of every option list.
        /// </summary>
        private readonly string _byteMaxString;
        /// <summary>
        /// Snapshot of CurrentData taken at the end of a successful LoadParams; OnRefresh copies it
        /// back, discarding edits made since then.
        /// </summary>
        private JtDriverIdentityModel _defaultConfig;

        /// <summary>
        /// The edited model bound to the view and sent on save. Only the constructor assigns it, so
        /// later changes overwrite its members rather than replace the instance.
        /// </summary>
        public JtDriverIdentityModel CurrentData { get; private set; }

        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }
        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }
        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }



        public JtDriverIdentitySettingViewModel()
        {
            _byteMaxString = byte.MaxValue.ToString();

            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtDriverIdentityModel();
            CurrentData = new JtDriverIdentityModel();

            InitDataSource();
        }

        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Adds volume choices 0 through 8 (the loop stops before 9), so with the entry
            // appended below the list holds ten items.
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

            // Each display name is paired with a numeric string in Value: "1" to "3", then "255"
            // for the entry labelled by the Jt808NotModified resource.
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
        /// Accepts only a DriverIdentityJtParamResultModel that carries DriverIdentityParams. Any
        /// other input returns before HasLoaded is set, so a later valid result can still load.
        /// </summary>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            var resultModel = param as DriverIdentityJtParamResultModel;

            if (resultModel?.DriverIdentityParams == null)
            {
                return;
            }

            // After one successful load, further results are ignored while HasLoaded stays true,
            // so they cannot overwrite what the user is editing.
            if (HasLoaded)
            {
                return;
            }

            HasLoaded = true;

            _devId = param.DevId;

            // CurrentData has to be filled before the snapshot on the next line, so that the
            // snapshot holds the loaded values and not the empty constructed model.
            CurrentData.DiffMemberClone(resultModel.DriverIdentityParams);

            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        /// Restores the values captured by the last successful LoadParams. Before any load, the
        /// snapshot is just the newly constructed model.
        /// </summary>
        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string>() { _devId });
        }

        /// <summary>
        /// Opens the device picker with checking enabled and only online devices shown. No save
        /// happens unless the picker invokes SaveToMultiDevice with its selection.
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
        /// Shared save path. base.OnSave runs first, and each exit shown here sets IsBusy back to
        /// false: the early return, the response callback and the failure callback.
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();

            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Builds a comma-joined id list. For example, ["7","9"] gives "7,9,", and the
            // Trim(',') below turns it into "7,9".
            var devIds = new StringBuilder();
            devs.ForEach(dev =>
            {
                devIds.Append(dev + ",");
            });

            var setParam = new SetDevParamRequestModel<SetDriverIdentityParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetDriverIdentityParamsModel()
            };
            // Only the DriverIdentity member of the request parameters is filled from CurrentData,
            // through DiffMemberClone.
            setParam.Params.DriverIdentity.DiffMemberClone(CurrentData);

            // The first callback receives the response text and the second handles a failed
            // request. Both clear IsBusy before publishing a tip.
            _jt808NetService.WebSocketRequest(setParam, p =>
             {
                 IsBusy = false;
                 var resultModel = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                 // A response that fails to deserialize is treated as a failure, and so is any
                 // nonzero ErrorCode.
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
