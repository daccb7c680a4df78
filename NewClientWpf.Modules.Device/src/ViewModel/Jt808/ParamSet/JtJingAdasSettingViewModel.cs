/*
 * Keeps one device's AdasParams in CurrentData for editing and keeps a second copy in
 * _defaultConfig so Refresh can restore it. CurrentData is written back through a
 * commonSetJT808Properties WebSocket request. LoadParams accepts only the first result of the
 * matching type. OnSave targets the device that result came from. OnSaveToMultiDevice asks a
 * device picker for online devices and saves to the ones chosen. Every save goes through
 * SaveToDevice, which relies on the base class to set IsBusy and start the one-minute timeout, and
 * it clears IsBusy again on the empty-list, reply and failure paths.
 */
using Newtonsoft.Json;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// 807指令-高级驾驶辅助参数
    /// </summary>
    public class JtJingAdasSettingViewModel: JtParamSetBaseViewModel
    {
        /// <summary>
        /// 当前的参数
        /// </summary>
        public JtJingAdasModel CurrentData { get; private set; }
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Id of the device whose parameters were loaded. Only LoadParams sets it, and it is the
        /// sole target of a single-device save.
        /// </summary>
        private string _devId;
        /// <summary>
        /// Values as they were loaded. OnRefresh copies them back into CurrentData, and they are
        /// never sent to a device.
        /// </summary>
        private readonly JtJingAdasModel _defaultConfig;

        public JtJingAdasSettingViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Both models start as new instances, so LoadParams and OnRefresh always have non-null
            // targets, even before any device data arrives.
            _defaultConfig = new JtJingAdasModel();
            CurrentData = new JtJingAdasModel();
            InitDataSource();
        }
        private void InitDataSource()
        {
        }

        /// <summary>
        /// 显示提示窗口
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            //显示窗口提示
            _eventAggregator.GetEvent<PubStubEvents.ShowTipEvent>()
                .Publish(new TipWindowViewModel
                {
                    Message = message
                });
        }

        #region 重写基类方法

        /// <summary>
        /// 加载参数
        /// </summary>
        /// <param name="param"></param>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            var jtParam = param as JingAdasJtParamResultModel;
            // These results are ignored: a null result, a result of another type (the `as` cast
            // then yields null) and one without AdasParams. Once HasLoaded is true, later results
            // are ignored too, so a repeated query does not overwrite edits in CurrentData.
            if (jtParam?.AdasParams == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;
            _devId = param.DevId;
            CurrentData.DiffMemberDeepClone(jtParam.AdasParams);
            // Runs after CurrentData has received the device values, so the snapshot holds the
            // loaded values rather than the constructor's empty model.
            _defaultConfig.MemberDeepClone(CurrentData);
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        public override void OnRefresh()
        {
            // Discards the user's edits by copying the snapshot back. Before any load, both
            // objects are the constructor's new models.
            CurrentData.MemberDeepClone(_defaultConfig);
        }
        /// <summary>
        /// 保存按钮点击事件
        /// </summary>
        public override void OnSave()
        {
            //配置参数
            SaveToDevice(new List<string>()
            {
                _devId
            });
        }
        /// <summary>
        /// 保存到多个设备
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            // Only the picker request is published here. The save happens later, when the picker
            // invokes SaveToMultiDevice with the chosen nodes.
            _eventAggregator.GetEvent<PubStubEvents.ShowSelectDeviceEvent>()
                .Publish(new ShowSelectDeviceEventParam
                {
                    IsSupportCheck = true,
                    IsOnlyShowOnline = true,
                    Callback = SaveToMultiDevice
                });
        }
        /// <summary>
        /// 保存到多个设备回调方法
        /// </summary>
        /// <param name="devices"></param>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each selected node's NodeId is used as a device id in the request.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }
        /// <summary>
        /// 保存参数到设备
        /// </summary>
        /// <param name="devs"></param>
        private void SaveToDevice(List<string> devs)
        {
            // Sets IsBusy and starts the one-minute timeout before anything is checked. Every exit
            // below must therefore clear IsBusy, and the base setter then also stops the timer.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            var devIds = new StringBuilder();
            // Each id is followed by a comma. For example, ids A and B give "A,B,", and the Trim
            // below turns that into "A,B".
            devs.ForEach(dev => devIds.Append(dev + ","));
            var req = new SetDevParamRequestModel<SetJingAdasParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetJingAdasParamsModel()
            };

            // The request's AdasParams is filled from CurrentData, the model the page edits.
            req.Params.AdasParams.DiffMemberDeepClone(CurrentData);
            
            _jt808NetService.WebSocketRequest(req, (p) =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // A reply counts as success only when it parses into a CommonResultModel whose
                // ErrorCode is 0. A reply that cannot be parsed gets the same failure tip as a
                // non-zero code.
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
                // The failure path clears IsBusy as well.
                IsBusy = false;
                // Because the base setter stopped the timer when IsBusy was cleared, the timeout
                // tip does not follow this failure tip.
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
        #endregion
    }
}
