/*
 * Edits a device's DsmParams. The values are loaded into CurrentData, snapshotted into
 * _defaultConfig for refresh, and sent back through a commonSetJT808Properties request. Loading
 * and refreshing copy the whole model with the DeepClone calls. Saving fills the request one
 * parameter group at a time, so the request contains only the groups listed in SaveToDevice. The
 * page accepts only the first matching LoadParams result. It saves either to that result's device
 * or, after the device picker calls back, to the online devices chosen there. The base class sets
 * IsBusy and starts a one-minute timeout on each save, and every reply path clears IsBusy again.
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
    /// 807指令-驾驶员状态监测参数
    /// </summary>
    public class JtJingDsmSettingViewModel: JtParamSetBaseViewModel
    {
        /// <summary>
        /// 当前的参数
        /// </summary>
        public JtJingDsmModel CurrentData { get; private set; }
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Device id from the first accepted LoadParams call. OnSave sends to it alone.
        /// </summary>
        private string _devId;
        /// <summary>
        /// Copy of the loaded values. OnRefresh restores CurrentData from it, and it is never sent.
        /// </summary>
        private readonly JtJingDsmModel _defaultConfig;

        public JtJingDsmSettingViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtJingDsmModel();
            // Created up front so that LoadParams and OnRefresh always have an object to copy
            // into, even before data arrives.
            CurrentData = new JtJingDsmModel();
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
            var jtParam = param as JingDsmJtParamResultModel;
            // A null param, a param that is not a JingDsmJtParamResultModel, missing DsmParams, or
            // an earlier successful load all end the call without changes.
            if (jtParam?.DsmParams == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;
            _devId = param.DevId;
            // The whole DsmParams model is applied here. The save path, by contrast, copies it
            // group by group.
            CurrentData.DiffMemberDeepClone(jtParam.DsmParams);
            // Taken after CurrentData is filled, so a refresh returns to the loaded values.
            _defaultConfig.MemberDeepClone(CurrentData);
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        public override void OnRefresh()
        {
            // Undoes unsaved edits by copying the load-time snapshot back.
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
            // Publishes a request for a device picker that shows only online devices and allows
            // multiple checks. SaveToMultiDevice runs only when the picker calls back.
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
            // Selected nodes are mapped to their NodeId values. An empty selection still goes on
            // to SaveToDevice, which stops there.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }
        /// <summary>
        /// 保存参数到设备
        /// </summary>
        /// <param name="devs"></param>
        private void SaveToDevice(List<string> devs)
        {
            // Sets IsBusy and starts the timeout. The empty-list return below clears IsBusy, and
            // that also stops the timer.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            var devIds = new StringBuilder();
            // Each id is followed by a comma. For example, "A" and "B" give "A,B,", and the Trim
            // then yields "A,B".
            devs.ForEach(dev => devIds.Append(dev + ","));
            var req = new SetDevParamRequestModel<SetJingDsmParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetJingDsmParamsModel()
            };
            // The request is filled one group at a time, from FatigueDrivingParams to
            // DriverCertNotMatchParams (eight groups). Only the groups named on these lines reach
            // the request, so a group added to JtJingDsmModel needs its own line here.
            req.Params.DsmParams.FatigueDrivingParams.DiffMemberClone(CurrentData.FatigueDrivingParams);
            req.Params.DsmParams.LongTimeNoLookingAheadParams.DiffMemberClone(CurrentData.LongTimeNoLookingAheadParams);
            req.Params.DsmParams.SmokingParams.DiffMemberClone(CurrentData.SmokingParams);
            req.Params.DsmParams.AnswerThePhoneParams.DiffMemberClone(CurrentData.AnswerThePhoneParams);
            req.Params.DsmParams.HandsOffTheSteerWheelParams.DiffMemberClone(CurrentData.HandsOffTheSteerWheelParams);
            req.Params.DsmParams.SeatBeltOffParams.DiffMemberClone(CurrentData.SeatBeltOffParams);
            req.Params.DsmParams.DriverNoInPositionParams.DiffMemberClone(CurrentData.DriverNoInPositionParams);
            req.Params.DsmParams.DriverCertNotMatchParams.DiffMemberClone(CurrentData.DriverCertNotMatchParams);


            _jt808NetService.WebSocketRequest(req, (p) =>
            {
                IsBusy = false;
                // A null parse or a non-zero ErrorCode is treated as failure. Only ErrorCode 0
                // shows SaveSuccess.
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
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
                // Clearing IsBusy above also stops the timeout timer, so this failure tip is not
                // followed by the timeout tip.
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
        #endregion
    }
}
