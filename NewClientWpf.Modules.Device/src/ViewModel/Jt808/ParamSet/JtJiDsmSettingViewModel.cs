/*
 * Edits one device's DSM parameter set and writes it back to one or several devices through the
 * JT808 WebSocket service. LoadParams fills CurrentData once from a JiDsm query result and
 * snapshots it into _defaultConfig, which OnRefresh restores. Saving goes through SaveToDevice,
 * which sends "commonSetJT808Properties" with the values wrapped in a SetJiDsmParamsModel and
 * shows a tip for the reply. Every option list ends with an entry valued "255".
 */
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtJiDsmSettingViewModel : JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private Prism.Events.IEventAggregator _eventAggregator;

        private string _devId;
        private string _byteMaxString;

        /// <summary>
        /// Baseline set by LoadParams. OnRefresh copies it back over the edited CurrentData.
        /// </summary>
        private JtJiDsmModel _defaultConfig;
        public JtJiDsmModel CurrentData { get; private set; }

        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }

        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }

        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }

        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        public JtJiDsmSettingViewModel()
        {
            // byte.MaxValue as text, "255", is the Value of the final "Jt808NotModified" entry of
            // each list.
            _byteMaxString = byte.MaxValue.ToString();

            // Both services come from the global service locator and must be registered before
            // this view model is built.
            _jt808NetService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<Prism.Events.IEventAggregator>();

            _defaultConfig = new JtJiDsmModel();
            CurrentData = new JtJiDsmModel();

            InitDataSource();
        }

        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // The loop covers 0 through 8 inclusive, so nine digit entries precede the "255"
            // entry, ten items in all.
            for (int i = 0; i <= 8; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = i.ToString(), Value = i.ToString() });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString });


            // Five choices: codes 0 to 3, with "3" labelled InsertCard, then "255".
            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"), Value = "1" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"), Value = "2" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyInsertCard"), Value="3" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value=_byteMaxString }
            };


            // Codes 1 to 6 follow the listed sizes, then "255".
            TakePhotoResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "352*288", Value = "1" },
                new KeyValueModel { Name = "704*288", Value = "2" },
                new KeyValueModel { Name = "704*576", Value = "3" },
                new KeyValueModel { Name = "640*480", Value = "4" },
                new KeyValueModel { Name = "1280*720", Value = "5" },
                new KeyValueModel { Name = "1920*1080", Value = "6" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value=_byteMaxString }
            };

            // Codes 1 to 7 follow the listed formats, then "255".
            VideoRecordResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "CIF", Value = "1" },
                new KeyValueModel { Name = "HD1", Value = "2" },
                new KeyValueModel { Name = "D1", Value = "3" },
                new KeyValueModel { Name = "WD1", Value = "4" },
                new KeyValueModel { Name = "VGA", Value = "5" },
                new KeyValueModel { Name = "720P", Value = "6" },
                new KeyValueModel { Name = "1080P", Value = "7" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value=_byteMaxString }
            };
        }

        private void ShowTip(string message)
        {
            // Display is left to whatever subscribes to ShowTipEvent.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Any other result type casts to null. A null cast, a missing DsmParams, or an earlier
            // load each return before _devId is touched.
            JiDsmJtParamResultModel paramResult = param as JiDsmJtParamResultModel;
            if (paramResult == null || paramResult.DsmParams == null || HasLoaded)
            {
                return;
            }
            // Never cleared in this class, so a second usable result is ignored.
            HasLoaded = true;
            _devId = param.DevId;

            // The received DsmParams is the source and CurrentData is the receiver.
            CurrentData.DiffMemberClone<JtJiDsmModel, JiDsmParamsModel>(paramResult.DsmParams);

            // Snapshot taken after filling, so the baseline holds the device's reported values.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            // Copies the baseline back into CurrentData. With no load yet, that is an empty
            // constructed model.
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            // Sends to the single id stored by LoadParams.
            SaveToDevice(new List<string> { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            // Only requests device selection. The save runs when SaveToMultiDevice is invoked as
            // the Callback.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Maps each node to its NodeId. An empty selection stops at the empty check in
            // SaveToDevice.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        private void SaveToDevice(List<string> devs)
        {
            // Runs before the empty check. The early return and both request callbacks each set
            // IsBusy to false.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            StringBuilder devIds = new StringBuilder();
            // Ids "X1" and "X2" build "X1,X2,", which the Trim below turns into "X1,X2".
            devs.ForEach(dev => devIds.Append(dev + ","));

            // Unlike the load side, which reads JiDsmParamsModel directly, the request sends a
            // SetJiDsmParamsModel wrapper.
            SetDevParamRequestModel<SetJiDsmParamsModel> requestModel = new SetDevParamRequestModel<SetJiDsmParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(new[] { ',' }),
                Params = new SetJiDsmParamsModel()
            };

            // Only the wrapper's DsmParams member is filled, copying from CurrentData in the
            // reverse direction of LoadParams.
            requestModel.Params.DsmParams.DiffMemberClone<JiDsmParamsModel, JtJiDsmModel>(CurrentData);
            _jt808NetService.WebSocketRequest(requestModel, (p) =>
            {
                // The timeout callback below clears IsBusy as well.
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Success needs a reply that parses with ErrorCode 0. A reply that deserializes to
                // null, or any other code, shows failure.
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
                // The no-reply path gives the same failure tip as a rejected reply. The 30000
                // passed with it is the request's last argument.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }
    }
}
