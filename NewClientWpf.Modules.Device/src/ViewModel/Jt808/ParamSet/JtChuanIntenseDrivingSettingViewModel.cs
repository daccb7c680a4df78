/*
 * Edits one set of intense-driving parameters for a JT808 device and sends them back over the
 * websocket service. LoadParams copies IntenseDrivingParams from the first matching query result
 * into CurrentData and snapshots it into _defaultConfig, which OnRefresh restores. OnSave and the
 * multi-device path both end in SaveToDevice, which sends CurrentData under the command
 * "commonSetJT808Properties". The outcome is shown as a tip published through the event
 * aggregator.
 */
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtChuanIntenseDrivingSettingViewModel : JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;
        private string _devId;
        private readonly string _byteMaxString;
        /// <summary>
        /// Copy of CurrentData taken at load time; OnRefresh copies it back, so every edit made
        /// since the load is dropped.
        /// </summary>
        private readonly JtChuanIntenseDrivingModel _defaultConfig;

        public JtChuanIntenseDrivingModel CurrentData { get; private set; }

        public JtChuanIntenseDrivingSettingViewModel()
        {
            _byteMaxString = byte.MaxValue.ToString();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _defaultConfig = new JtChuanIntenseDrivingModel();
            CurrentData = new JtChuanIntenseDrivingModel();
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        #region override function

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // A result of any other type casts to null and is ignored, as is any call after
            // HasLoaded is set, so only the first matching result ever fills the view.
            var temp = param as SiChuanIntenseDrivingJtParamResultModel;
            if (temp?.IntenseDrivingParams == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;
            _devId = param.DevId;

            CurrentData.DiffMemberClone(temp.IntenseDrivingParams);
            // The snapshot is taken after the copy in, so it holds exactly what the device
            // reported.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string> { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            var para = new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            };
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(para);
        }

        #endregion

        #region reuqest

        /// <summary>
        /// Callback for the device selector: the chosen nodes are reduced to their NodeId strings,
        /// which are the device ids used in the request.
        /// </summary>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var list = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(list);
        }

        private void SaveToDevice(List<string> devs)
        {
            // base.OnSave runs before the empty check, so the empty-list exit has to clear IsBusy
            // itself.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            var devIds = new StringBuilder();
            // Ids are joined with commas and the trailing comma is trimmed below, e.g. ["a","b"]
            // becomes "a,b," and then "a,b".
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            var resultmodel = new SetDevParamRequestModel<SetSiChuanIntenseDrivingParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = (devIds.ToString()).Trim(','),
                Params = new SetSiChuanIntenseDrivingParamsModel()
            };
            // Values are copied from CurrentData into the request's IntenseDriving object, not
            // sent by reference.
            resultmodel.Params.IntenseDriving.DiffMemberClone(CurrentData);

            _jt808NetService.WebSocketRequest(resultmodel, p =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Success needs a reply that parses to a result with ErrorCode 0; an unparsable
                // reply or any other code shows the failure tip, and so does the second callback,
                // which also clears IsBusy.
                if (result != null && result.ErrorCode == 0)
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                else
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () => { IsBusy = false; ShowTip(ResourceHelper.FindKey("SaveFailed")); }, 30 * 1000);
        }

        #endregion
    }
}
