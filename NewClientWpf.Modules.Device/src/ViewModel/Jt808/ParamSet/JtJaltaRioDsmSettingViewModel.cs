/*
 * Edits one device's DSM parameter set and writes it back to one or several devices through the
 * JT808 WebSocket service. LoadParams records the device id, fills CurrentData once, and snapshots
 * it into _defaultConfig for OnRefresh to restore. OnSave and OnSaveToMultiDevice both funnel into
 * SaveToDevice, which sends a "setCommonDsmProperties" request built from CurrentData and shows a
 * tip for the outcome. Every option list ends with an entry valued "255".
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
    public class JtJaltaRioDsmSettingViewModel : JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private Prism.Events.IEventAggregator _eventAggregator;

        private string _devId;
        private string _byteMaxString;

        /// <summary>
        /// Loaded baseline. CurrentData is what the view edits, and OnRefresh copies this back over
        /// it.
        /// </summary>
        private JtJaltaRioDsmModel _defaultConfig;
        public JtJaltaRioDsmModel CurrentData { get; private set; }

        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }

        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }

        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }

        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        public JtJaltaRioDsmSettingViewModel()
        {
            // "255", byte.MaxValue as text, is the Value of the final "Jt808NotModified" entry in
            // each list.
            _byteMaxString = byte.MaxValue.ToString();

            // Resolved from the global service locator, so both services must be registered before
            // construction.
            _jt808NetService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<Prism.Events.IEventAggregator>();

            _defaultConfig = new JtJaltaRioDsmModel();
            CurrentData = new JtJaltaRioDsmModel();

            InitDataSource();
        }

        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // Loops 0 through 8 inclusive: nine levels whose Name equals their Value, then the
            // "255" entry, ten items in total.
            for (int i = 0; i <= 8; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = i.ToString(), Value = i.ToString() });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString });

            // Five entries. Codes 0 to 3 are listed in order, and the extra code "3" carries the
            // InsertCard label.
            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"), Value = "1" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"), Value = "2" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyInsertCard"), Value="3" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value=_byteMaxString }
            };

            // Sizes map to codes 1 to 6 in listed order, then "255".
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

            // Formats map to codes 1 to 7, then "255".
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
            // Publishes a ShowTipEvent; the subscriber to that event does the displaying.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Assigned before the type and HasLoaded checks. Every call updates the save target,
            // even when the rest of the load is skipped.
            _devId = param.DevId;
            // A result of any other type casts to null and returns at the check below. The same
            // happens when DsmParams is missing or a load already happened.
            JaltaRioDsmJtParamResultModel paramResult = param as JaltaRioDsmJtParamResultModel;
            if (paramResult == null || paramResult.DsmParams == null || HasLoaded)
            {
                return;
            }
            // Nothing in this class resets the flag, so only the first usable result fills the
            // models.
            HasLoaded = true;

            // The device's DsmParams is the source and CurrentData is the receiver.
            CurrentData.DiffMemberClone<JtJaltaRioDsmModel, JaltaRioDsmParamsModel>(paramResult.DsmParams);

            // The snapshot comes after the fill, so the baseline matches the device's reported
            // values.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            // Undoes edits by copying the baseline into CurrentData. Before a load, the baseline
            // is the empty constructed model.
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            // Saves to the id last recorded by LoadParams.
            SaveToDevice(new List<string> { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            // Only opens device selection. SaveToMultiDevice runs later, when the event's Callback
            // is invoked.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Takes each node's NodeId. An empty selection ends at SaveToDevice's empty check.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        private void SaveToDevice(List<string> devs)
        {
            // Called before the check. The early return, the reply path and the no-reply path each
            // set IsBusy to false.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            StringBuilder devIds = new StringBuilder();
            // For example, ids "D1" and "D2" build "D1,D2,", and Trim removes the trailing comma
            // to give "D1,D2".
            devs.ForEach(dev => devIds.Append(dev + ","));

            SetDevParamRequestModel<JaltaRioDsmParamsModel> requestModel = new SetDevParamRequestModel<JaltaRioDsmParamsModel>
            {
                Cmd = "setCommonDsmProperties",
                DevIds = devIds.ToString().Trim(new[] { ',' }),
                Params = new JaltaRioDsmParamsModel()
            };

            // Fills the outgoing DsmParams model from CurrentData, the reverse of the copy in
            // LoadParams.
            requestModel.Params.DiffMemberClone<JaltaRioDsmParamsModel, JtJaltaRioDsmModel>(CurrentData);
            // The last argument, 30000, is passed along with the no-reply callback. Either
            // callback ends the busy state and shows one tip.
            _jt808NetService.WebSocketRequest(requestModel, (p) =>
            {
                // Cleared when a reply arrives. The timeout path clears it as well.
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Success needs a reply that parses and has ErrorCode 0. A reply that deserializes
                // to null, or any nonzero code, reports failure.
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
                // The no-reply path shows the same failure tip as a rejected reply.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }
    }
}
