/*
 * Edits one device's ADAS parameter set and writes it back to one or several devices through the
 * JT808 WebSocket service. LoadParams fills CurrentData from a query result once, then snapshots
 * it into _defaultConfig as the baseline that OnRefresh restores. OnSave and OnSaveToMultiDevice
 * both end in SaveToDevice, which builds a "setCommonAdasProperties" request from CurrentData and
 * reports the reply through a tip event. The four option lists give the view its choices, and each
 * ends with an entry valued "255".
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
    public class JtJaltaRioAdasSettingViewModel : JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private Prism.Events.IEventAggregator _eventAggregator;

        private string _devId;
        private string _byteMaxString;

        /// <summary>
        /// Baseline captured at the end of LoadParams. CurrentData is the copy the view edits, and
        /// OnRefresh overwrites it from here.
        /// </summary>
        private JtJaltaRioAdasModel _defaultConfig;
        public JtJaltaRioAdasModel CurrentData { get; private set; }

        public List<KeyValueModel> AlarmPromptVolumeDataSource { get; private set; }

        public List<KeyValueModel> VideoRecordResolutionDataSource { get; private set; }

        public List<KeyValueModel> ActiveTakePhotoStrategyDataSource { get; private set; }

        public List<KeyValueModel> TakePhotoResolutionDataSource { get; private set; }

        public JtJaltaRioAdasSettingViewModel()
        {
            // "255", the largest byte value, is the Value of the last entry of every list. That
            // entry's label comes from the "Jt808NotModified" resource.
            _byteMaxString = byte.MaxValue.ToString();

            // Both services come from the global service locator, so they must be registered
            // before this view model is constructed.
            _jt808NetService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<Prism.Events.IEventAggregator>();

            _defaultConfig = new JtJaltaRioAdasModel();
            CurrentData = new JtJaltaRioAdasModel();

            InitDataSource();
        }

        private void InitDataSource()
        {
            AlarmPromptVolumeDataSource = new List<KeyValueModel>();
            // i runs from 0 through 8 inclusive, giving nine volume levels whose Name and Value
            // are the same digit. The "255" entry follows, for ten items in all.
            for (int i = 0; i <= 8; i++)
            {
                AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = i.ToString(), Value = i.ToString() });
            }
            AlarmPromptVolumeDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _byteMaxString });

            ActiveTakePhotoStrategyDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyDisable"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixTime"), Value = "1" },
                new KeyValueModel { Name = ResourceHelper.FindKey("ActiveTakePhotoStrategyFixDistance"), Value = "2" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808NotModified"), Value=_byteMaxString }
            };

            // The Value strings 1 to 6 pair each listed size with a code in the order shown. The
            // last entry reuses "255".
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

            // Seven named formats map to codes 1 through 7, followed by the "255" entry.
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
            // The tip is not drawn here. A ShowTipEvent carrying the message is published for
            // whichever subscriber displays it.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // The cast yields null for any other result type. That case, a missing AdasParams, or
            // an earlier load each return with no change to _devId or either model.
            JaltaRioAdasJtParamResultModel paramResult = param as JaltaRioAdasJtParamResultModel;
            if (paramResult == null || paramResult.AdasParams == null || HasLoaded)
            {
                return;
            }
            // Set before copying. Nothing in this class clears it, so later query results are
            // ignored by this instance.
            HasLoaded = true;
            _devId = param.DevId;

            // CurrentData is the receiver and the device's AdasParams is the source. This maps the
            // wire model onto the editable model.
            CurrentData.DiffMemberClone<JtJaltaRioAdasModel, JaltaRioAdasParamsModel>(paramResult.AdasParams);

            // Taken after CurrentData is filled, so the baseline holds what the device reported
            // rather than the empty model built in the constructor.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            // Discards the user's edits by copying the baseline back into CurrentData. Before any
            // load, the baseline is still a freshly constructed model.
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            // Targets the single device recorded by LoadParams.
            SaveToDevice(new List<string> { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            // Nothing is saved here. The save happens only when the event's Callback,
            // SaveToMultiDevice, is invoked with the selected devices.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each chosen node contributes its NodeId. An empty selection gives an empty list,
            // which SaveToDevice stops at.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        private void SaveToDevice(List<string> devs)
        {
            // The base save runs before the empty check. The early return, the reply callback and
            // the no-reply callback each set IsBusy to false.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            StringBuilder devIds = new StringBuilder();
            // Every id gets a trailing comma, and Trim strips the outer ones. For example, ids
            // "A1" and "B2" give "A1,B2,", trimmed to "A1,B2".
            devs.ForEach(dev => devIds.Append(dev + ","));

            SetDevParamRequestModel<JaltaRioAdasParamsModel> requestModel = new SetDevParamRequestModel<JaltaRioAdasParamsModel>
            {
                Cmd = "setCommonAdasProperties",
                DevIds = devIds.ToString().Trim(new[] { ',' }),
                Params = new JaltaRioAdasParamsModel()
            };

            // Copies in the opposite direction to LoadParams: from the editable CurrentData into
            // the wire model that is sent.
            requestModel.Params.DiffMemberClone<JaltaRioAdasParamsModel, JtJaltaRioAdasModel>(CurrentData);
            // A reply callback, a no-reply callback and 30000 are passed together. Whichever
            // callback runs clears IsBusy and shows exactly one tip.
            _jt808NetService.WebSocketRequest(requestModel, (p) =>
            {
                // Cleared when a reply arrives. The timeout path clears it as well.
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Success needs a reply that parses and has ErrorCode 0. A reply that deserializes
                // to null, or any other code, shows the failure tip.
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
                // Gives the same failure tip as a rejected reply, so the user cannot tell a
                // timeout from a device error.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }
    }
}
