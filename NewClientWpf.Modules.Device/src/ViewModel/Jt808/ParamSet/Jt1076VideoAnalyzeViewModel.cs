/*
 * Edits a device's alarm video analysis settings (standard load and fatigue level) and sends them
 * to one or several devices through the JT808 network service. LoadParams copies the two values
 * from the query result into CurrentData and snapshots them into _defaultConfig, and OnRefresh
 * copies that snapshot back to discard edits. OnSave and OnSaveToMultiDevice both end in
 * SaveToDevice, which builds a setVideoAnalyze request from CurrentData and reports the outcome
 * through a tip event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// <summary>
    /// 视频分析配置
    /// </summary>
    public class Jt1076VideoAnalyzeViewModel : JtParamSetBaseViewModel
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        private string _devId;
        private readonly Jt1076VideoAnalyzeModel _defaultConfig;

        public Jt1076VideoAnalyzeModel CurrentData { get; private set; }

        public Jt1076VideoAnalyzeViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new Jt1076VideoAnalyzeModel();
            CurrentData = new Jt1076VideoAnalyzeModel();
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
            // Only the first call that carries analysis data is applied; once HasLoaded is set,
            // later calls return at once, so a repeated query does not overwrite unsaved edits.
            if (param?.Data.AlarmVideoAnalyze == null || HasLoaded) return;
            HasLoaded = true;
            _devId = param.DevId;
            CurrentData.StandardLoad = param.Data.AlarmVideoAnalyze.StandardLoad;
            CurrentData.FatigeLevel = param.Data.AlarmVideoAnalyze.FatigeLevel;
            // MemberClone copies the argument's members into the receiver, so this fills the
            // snapshot from CurrentData; OnRefresh makes the reverse call.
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
            // Opens the device picker with these flags; nothing is saved until the picker calls
            // SaveToMultiDevice with its selection.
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
            var devIds = new System.Text.StringBuilder();
            // Each id gets a trailing comma that Trim removes below, so devices "A" and "B" give
            // "A,B," and then "A,B".
            devs.ForEach(dev => devIds.Append(dev + ","));
            var request = new SetDevParamRequestModel<AlarmVideoAnalyzeModel>
            {
                Cmd = "setVideoAnalyze",
                DevIds = devIds.ToString().Trim(','),
                Params = new AlarmVideoAnalyzeModel()
                {
                    StandardLoad = CurrentData.StandardLoad,
                    FatigeLevel = CurrentData.FatigeLevel
                }
            };

            // Waits up to 30000 ms. The timeout callback clears IsBusy and shows the failure
            // tip.
            _jt808NetService.WebSocketRequest(request, p =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // A response that does not deserialize (null) or has a non-zero ErrorCode counts
                // as a failed save.
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                    return;
                }
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () =>
            {
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }
    }
}
