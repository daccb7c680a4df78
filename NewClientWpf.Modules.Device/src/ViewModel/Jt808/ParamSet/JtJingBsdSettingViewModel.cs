/*
 * Holds a device's BsdParams values in CurrentData for editing and keeps a copy in _defaultConfig
 * for refresh. CurrentData is written back with a commonSetJT808Properties request. The flow
 * matches the ADAS page: LoadParams takes only the first matching result, OnSave targets that
 * result's device, and OnSaveToMultiDevice lets a picker of online devices choose the targets.
 * This page differs in several ways. It uses MemberClone and DiffMemberClone instead of the
 * DeepClone variants. It reads and writes the nested path BsdParams.BsdParams. It builds the id
 * list with JoinTogether, and it logs each raw reply.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// 807指令-盲区监测
    /// </summary>
    public class JtJingBsdSettingViewModel : JtParamSetBaseViewModel
    {
        /// <summary>
        /// 当前的参数
        /// </summary>
        public JtJingParamBaseModel CurrentData { get; private set; }
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set only by LoadParams. It is the single target of OnSave.
        /// </summary>
        private string _devId;
        /// <summary>
        /// Loaded values kept apart from CurrentData, so OnRefresh can undo edits.
        /// </summary>
        private readonly JtJingParamBaseModel _defaultConfig;

        public JtJingBsdSettingViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtJingParamBaseModel();
            CurrentData = new JtJingParamBaseModel();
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
            var jtParam = param as JingBsdJtParamResultModel;
            // Null, a result of another type, a result with no BsdParams, or any result after the
            // first successful one leaves the page unchanged.
            if (jtParam?.BsdParams == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;
            _devId = param.DevId;
            // The values sit one level deeper here, under BsdParams.BsdParams, and they are
            // applied to a JtJingParamBaseModel.
            CurrentData.DiffMemberClone(jtParam.BsdParams.BsdParams);
            // Must follow the line above, so the snapshot holds the device values and not the
            // empty constructor model.
            _defaultConfig.MemberClone(CurrentData);
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        public override void OnRefresh()
        {
            // Copies the snapshot back into CurrentData, dropping unsaved edits.
            CurrentData.MemberClone(_defaultConfig);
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
            // The picker is limited to online devices and supports checking several of them. Its
            // Callback starts the actual save.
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
            // Node ids become the device ids. An empty selection reaches SaveToDevice and ends
            // there with IsBusy cleared.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }
        /// <summary>
        /// 保存参数到设备
        /// </summary>
        /// <param name="devs"></param>
        private void SaveToDevice(List<string> devs)
        {
            // Turns on IsBusy and the one-minute timeout first. The empty-list return below
            // therefore has to clear IsBusy, which also stops the timer.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            // DevIds is built by the JoinTogether extension with ',' as its separator argument.
            var req = new SetDevParamRequestModel<SetJingBsdParams>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devs.JoinTogether(','),
                Params = new SetJingBsdParams()
            };

            // Written to the same nested path that LoadParams reads from, so the request has the
            // shape of the result.
            req.Params.BsdParams.BsdParams.DiffMemberClone(CurrentData);
            
            _jt808NetService.WebSocketRequest(req, (p) =>
            {
                // The raw reply is logged before parsing, so it is recorded even when parsing
                // yields null.
                CommonHelper.LogDebug(p);
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Success requires a parsed result with ErrorCode 0. A null parse or any other
                // code shows SaveFailed.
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
                // IsBusy is cleared here as well.
                IsBusy = false;
                // Because IsBusy was cleared here, and that stops the timer, no timeout tip is
                // shown on top of this one.
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
        #endregion
    }
}
