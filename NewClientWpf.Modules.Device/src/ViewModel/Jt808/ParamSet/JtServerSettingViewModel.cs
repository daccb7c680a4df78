/*
 * Holds one JT808 device's APN, server and file-server settings for editing, and sends the edited
 * values back to one device or to several. LoadParams fills CurrentData once from a query result
 * and records the device id. It also sets IsNewJt2019 and ShowHeiBiao from the device record.
 * OnSave and the multi-device path both choose between two request shapes by IsNewJt2019, build a
 * comma-joined id string and send a setParam request through the JT808 net service. The outcome is
 * reported as a tip event, and IsBusy is cleared on the empty-list return and in both response
 * callbacks.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// 服务器参数设置
    /// </summary>
    public class JtServerSettingViewModel : JtParamSetBaseViewModel
    {
        #region 数据
        /// <summary>
        /// 默认配置
        /// </summary>
        private readonly JtServerModel _defaultConfig;
        /// <summary>
        /// Used to publish result tips and the device-selection request.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;
        /// <summary>
        /// Both services come from the global service locator, which must be configured before
        /// construction. CurrentData has no setter, so this instance stays the one the view binds
        /// to, and only its members change.
        /// </summary>
        public JtServerSettingViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtServerModel();
            CurrentData = new JtServerModel();
        }

        #region 参数设置
        /// <summary>
        /// 当前配置
        /// </summary>
        public JtServerModel CurrentData { get; }

        /// <summary>
        /// Backing field for ShowHeiBiao.
        /// </summary>
        private bool _showHeiBiao;
        /// <summary>
        /// 展示黑飚平台设置
        /// </summary>
        public bool ShowHeiBiao
        {
            get { return _showHeiBiao; }
            // Set raises a change notification for bound views. LoadParams turns this on only when
            // the device's PeripheralProtocol equals 6.
            set { Set(() => ShowHeiBiao, ref _showHeiBiao, value); }
        }
        #endregion

        #endregion

        #region 方法
        /// <summary>
        /// Every save result in this class reaches the user through this published ShowTipEvent,
        /// not through a return value.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel
                {
                    Message = message
                });
        }
        #endregion
        #region 实现基类的抽象方法
        /// <summary>
        /// Empty until LoadParams runs. OnSave wraps this single id in a one-element list.
        /// </summary>
        private string _devId = string.Empty;

        /// <summary>
        /// 加载参数
        /// </summary>
        /// <param name="param"></param>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Only the first non-null result is applied. Later calls return at once, so a second
            // query result does not overwrite values the user has already edited.
            if (param == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;
            _devId = param.DevId;
            var dev = DeviceManager.Instance.GetDevice(_devId);
            // If the device is not found, IsNewJt2019 and ShowHeiBiao keep their previous values,
            // and that decides which request shape later saves use.
            if (dev != null)
            {
                // IsNewJt2019 is true only for the AtsCar device type, which routes saves to
                // SaveToJt2019Device.
                IsNewJt2019 = dev.DevType == (int)DevTypes.AtsCar;
                ShowHeiBiao = dev.PeripheralProtocol == 6;
            }

            // The source names for the two IC card addresses end in Addr, and the target names end
            // in Address.
            CurrentData.Apn = param.Data.Jt808ParamSetting.Apn;
            CurrentData.ApnUser = param.Data.Jt808ParamSetting.ApnUser;
            CurrentData.ApnPassword = param.Data.Jt808ParamSetting.ApnPassword;
            CurrentData.BackupApn = param.Data.Jt808ParamSetting.BackupApn;
            CurrentData.BackupApnUser = param.Data.Jt808ParamSetting.BackupApnUser;
            CurrentData.BackupApnPassword = param.Data.Jt808ParamSetting.BackupApnPassword;
            CurrentData.BackupServerAddress = param.Data.Jt808ParamSetting.BackupServerAddress;
            CurrentData.ServerAddress = param.Data.Jt808ParamSetting.ServerAddress;
            CurrentData.TcpPort = param.Data.Jt808ParamSetting.TcpPort;
            CurrentData.UdpPort = param.Data.Jt808ParamSetting.UdpPort;

            // The slave APN and IC card fields are loaded for every device, but only
            // SaveToJt2019Device sends them.
            CurrentData.SlaveApn = param.Data.Jt808ParamSetting.SlaveApn;
            CurrentData.SlaveApnUser = param.Data.Jt808ParamSetting.SlaveApnUser;
            CurrentData.SlaveApnPassword = param.Data.Jt808ParamSetting.SlaveApnPassword;
            CurrentData.SlaveServerAddress = param.Data.Jt808ParamSetting.SlaveServerAddress;
            CurrentData.TransportIcCardMainServerAddress = param.Data.Jt808ParamSetting.TransportIcCardMainServerAddr;
            CurrentData.TransportIcCardMainServerTcpPort = param.Data.Jt808ParamSetting.TransportIcCardMainServerTcpPort;
            CurrentData.TransportIcCardMainServerUdpPort = param.Data.Jt808ParamSetting.TransportIcCardMainServerUdpPort;
            CurrentData.TransportIcCardBackupServerAddress = param.Data.Jt808ParamSetting.TransportIcCardBackupServerAddr;

            CurrentData.FileServerAddress = param.Data.Jt808ParamSetting.FileServerAddress;
            CurrentData.BackupFileServerAddress = param.Data.Jt808ParamSetting.BackupFileServerAddress;

            // This runs after all fields are copied, so the pair is taken from the loaded values.
            // OnRefresh passes the same two models to MemberClone in the opposite order.
            MemberCloneExtension.MemberClone(_defaultConfig, CurrentData);
        }



        /// <summary>
        /// 刷新
        /// </summary>
        public override void OnRefresh()
        {
            // CurrentData is the receiver and _defaultConfig the argument, the reverse of the
            // order used in LoadParams.
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public override void OnSave()
        {
            var devIds = new List<string> { _devId };
            if (IsNewJt2019)
            {
                SaveToJt2019Device(devIds);
                return;
            }
            SaveToDevice(devIds);
        }

        public override void OnSaveToMultiDevice()
        {
            // Opens a checkable picker limited to online devices. Nothing is sent here; the chosen
            // devices arrive later in SaveToMultiDevice.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>()
            .Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // The device tree's NodeId is used directly as the device id in the request.
            var devIds = devices.Select(d => d.NodeId).ToList();
            if (IsNewJt2019)
            {
                SaveToJt2019Device(devIds);
                return;
            }
            SaveToDevice(devIds);
        }

        private void SaveToDevice(List<string> devs)
        {
            // base.OnSave runs before the empty check, so the early return must clear IsBusy
            // itself.
            base.OnSave();

            if (devs == null || devs.Any() == false)
            {
                IsBusy = false;
                return;
            }
            // The ids are joined with a trailing comma that Trim then strips: ["a","b"] becomes
            // "a,b," and then "a,b".
            var devIds = new StringBuilder();
            devs.ForEach(dev => devIds.Append(dev + ","));

            // The pre-2019 request carries the main and backup APN, server and file-server values
            // plus TcpPort and UdpPort. It carries none of the slave or IC card fields.
            var requestModel = new SetDevParamRequestModel<ServerParamModel>
            {
                Cmd = "setParam",
                DevIds = devIds.ToString().Trim(','),
                Params = new ServerParamModel
                {
                    Apn = CurrentData.Apn,
                    ApnUser = CurrentData.ApnUser,
                    ApnPassword = CurrentData.ApnPassword,
                    ServerAddress = CurrentData.ServerAddress,

                    BackupApn = CurrentData.BackupApn,
                    BackupApnUser = CurrentData.BackupApnUser,
                    BackupApnPassword = CurrentData.BackupApnPassword,
                    BackupServerAddress = CurrentData.BackupServerAddress,

                    FileServerAddress = CurrentData.FileServerAddress,
                    BackupFileServerAddress = CurrentData.BackupFileServerAddress,

                    TcpPort = CurrentData.TcpPort,
                    UdpPort = CurrentData.UdpPort
                }
            };

            // Success requires a response that deserializes and has ErrorCode 0. A null model or
            // any other code shows SaveFailed. The parameterless callback also clears IsBusy and
            // shows SaveFailed, and 30000 is passed as the last argument.
            _jt808NetService.WebSocketRequest(requestModel, (p) =>
            {
                IsBusy = false;
                var model = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);

                if (model != null && model.ErrorCode == 0)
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
            }, 30000);
        }

        private void SaveToJt2019Device(List<string> devs)
        {
            base.OnSave();

            if (devs == null || devs.Any() == false)
            {
                IsBusy = false;
                return;
            }
            var devIds = new StringBuilder();
            devs.ForEach(dev => devIds.Append(dev + ","));

            // The 2019 request adds the slave APN and server fields and the IC card server fields,
            // but it does not set TcpPort or UdpPort.
            var requestModel = new SetDevParamRequestModel<Jt2019ServerParamModel>
            {
                Cmd = "setParam",
                DevIds = devIds.ToString().Trim(','),
                Params = new Jt2019ServerParamModel
                {
                    Apn = CurrentData.Apn,
                    ApnUser = CurrentData.ApnUser,
                    ApnPassword = CurrentData.ApnPassword,
                    ServerAddress = CurrentData.ServerAddress,

                    BackupApn = CurrentData.BackupApn,
                    BackupApnUser = CurrentData.BackupApnUser,
                    BackupApnPassword = CurrentData.BackupApnPassword,
                    BackupServerAddress = CurrentData.BackupServerAddress,

                    FileServerAddress = CurrentData.FileServerAddress,
                    BackupFileServerAddress = CurrentData.BackupFileServerAddress,

                    SlaveApn = CurrentData.SlaveApn,
                    SlaveApnUser = CurrentData.SlaveApnUser,
                    SlaveApnPassword = CurrentData.SlaveApnPassword,
                    SlaveServerAddress = CurrentData.SlaveServerAddress,

                    TransportIcCardMainServerAddr = CurrentData.TransportIcCardMainServerAddress,
                    TransportIcCardBackupServerAddr = CurrentData.TransportIcCardBackupServerAddress,
                    TransportIcCardMainServerTcpPort = CurrentData.TransportIcCardMainServerTcpPort,
                    TransportIcCardMainServerUdpPort = CurrentData.TransportIcCardMainServerUdpPort,
                }
            };

            // Response handling is the same as in SaveToDevice: ErrorCode 0 gives SaveSuccess, and
            // anything else gives SaveFailed.
            _jt808NetService.WebSocketRequest(requestModel, (p) =>
            {
                IsBusy = false;
                var model = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);

                if (model != null && model.ErrorCode == 0)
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
            }, 30000);
        }
        #endregion
    }
}
