/*
 * Edits a device's LoadMonitorParams. The page also offers an install-direction option list: "1",
 * "2", and a third, "255", labelled by the Jt808NotModified resource. Loaded values go into
 * CurrentData and into a _defaultConfig snapshot used by OnRefresh, copied with MemberClone and
 * DiffMemberClone. OnSave sends CurrentData to the loaded device as a commonSetJT808Properties
 * request. OnSaveToMultiDevice sends it to the online devices chosen in a picker. The base class
 * marks the page busy and starts a one-minute timeout when a save begins, and each reply path
 * clears the busy state.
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
    /// 807指令-载重监测参数
    /// </summary>
    public class JtLoadMonitorSetViewModel: JtParamSetBaseViewModel
    {
        /// <summary>
        /// 当前的参数
        /// </summary>
        public JtLoadMonitorModel CurrentData { get; }
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Remains null until LoadParams accepts a result. OnSave then uses it as its only target.
        /// </summary>
        private string _devId;
        /// <summary>
        /// Load-time copy that OnRefresh copies back into CurrentData.
        /// </summary>
        private readonly JtLoadMonitorModel _defaultConfig;
        /// <summary>
        /// Options for the install-direction choice. Names come from resources, and Values are
        /// strings.
        /// </summary>
        public List<KeyValueModel> InstallDirectionDataSource { get; private set; }
        public JtLoadMonitorSetViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtLoadMonitorModel();
            CurrentData = new JtLoadMonitorModel();
            InitDataSource();
        }
        private void InitDataSource()
        {
            // Built once in the constructor. Because the resource names are looked up here, they
            // are the ones in effect when the page is created.
            InstallDirectionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("LoadMonitorInstallDirection1"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("LoadMonitorInstallDirection2"),
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808NotModified"),
                    Value = 0xff.ToString()
                }
            };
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
            var jtParam = param as LoadMonitorJtParamResultModel;
            // The call is skipped when param is null or of another type, when LoadMonitorParams is
            // missing, or when a result was already loaded.
            if (jtParam?.LoadMonitorParams == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;
            _devId = param.DevId;
            CurrentData.DiffMemberClone(jtParam.LoadMonitorParams);
            // Follows the line above, so the snapshot holds the loaded values.
            _defaultConfig.MemberClone(CurrentData);
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        public override void OnRefresh()
        {
            // Resets edits to the snapshot. Before any load, this copies one empty model into
            // another.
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
            // The picker shows online devices only and supports multiple checks. Its callback
            // performs the save.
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
            // NodeId of each chosen node becomes a device id. An empty selection returns early in
            // SaveToDevice with IsBusy cleared.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }
        /// <summary>
        /// 保存参数到设备
        /// </summary>
        /// <param name="devs"></param>
        private void SaveToDevice(List<string> devs)
        {
            // Marks the page busy and starts the one-minute timeout before the checks below. Each
            // early exit must clear IsBusy, which also stops the timer.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            var devIds = new StringBuilder();
            // Builds a comma-separated list. For example, ids 11 and 12 give "11,12,", which the
            // Trim below cuts to "11,12".
            devs.ForEach(dev => devIds.Append(dev + ","));
            var req = new SetDevParamRequestModel<SetLoadMonitorParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetLoadMonitorParamsModel()
            };

            // The whole CurrentData model goes into the request's LoadMonitor member in one call,
            // rather than group by group.
            req.Params.LoadMonitor.DiffMemberClone(CurrentData);
            
            _jt808NetService.WebSocketRequest(req, (p) =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // Success needs both a parsed result and ErrorCode 0. Anything else shows
                // SaveFailed.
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
                // The busy flag is cleared on this path as well.
                IsBusy = false;
                // Clearing IsBusy stopped the timeout timer, so only this failure tip is shown.
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
        #endregion
    }
}
