/*
 * Shows one device's details in a dialog by combining three sources. Base fields are copied from
 * DeviceManager into CurrentData. For an online device, status is requested over a JSON download
 * channel, with a fallback to MCReadDevStatus when that channel can't be opened, fails to start or
 * reports failure. A sub-info download runs alongside and supplies firmware and module versions.
 * Native callbacks arrive off the UI thread, so their results are passed through DispatcherHelper
 * into CurrentData, the disk and channel collections and the Show* flags. _loadCount counts the
 * two outstanding loads and clears IsBusy once both report back. Closing or unloading stops both
 * downloads and releases their handles on a background task.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class DeviceDetailViewModel : BaseDialogViewModel
    {
        #region Property/Command

        private IEventAggregator _eventAggregator;
        private string _loadingDeviceInfoState;
        private INetworkService _networkService;
        private AppGlobalData _appGlobalData;
        /// <summary>
        /// Handle of the sub-info download session. Zero means no session is open.
        /// StartDownDevSubInfo only opens a new session while it is zero, and ReleaseDownDevSubInfo
        /// sets it back to zero after closing the session.
        /// </summary>
        private int _devIpcHandle;
        /// <summary>
        /// Handle of the JSON status download, passed by ref to NETCLIENT_JsonOpenDown. Zero means
        /// closed. ReleaseDownJsonInfo checks for zero, so a second stop call does nothing once the
        /// handle has been released.
        /// </summary>
        private int _jsonDownHandle;
        /// <summary>
        /// Created once in the constructor and held in a field. The same delegate object is
        /// registered with the network layer on every refresh, and it stays reachable as long as
        /// this view model is.
        /// </summary>
        private readonly NetApi.FUNDownStatusCB _funDownStatusCb;
        /// <summary>
        /// Same pattern for the sub-info callback. It is registered in StartDownDevSubInfo and
        /// replaced by null in ReleaseDownDevSubInfo before the session is stopped and closed.
        /// </summary>
        private readonly NetApi.FUNDownDevSubInfoCBEx _funDownDevSubInfoCbEx;
        /// <summary>
        /// Each instance holds its own delegate. A delegate handed to MCReadDevStatus is also kept
        /// in the static list, so it stays reachable after its dialog closes, while native code may
        /// still call it.
        /// </summary>
        private NetApi.FUNMCMsgCB_L _readDevStatusCallback;
        /// <summary>
        /// Shared by all instances and guarded by locking the list itself. LoadDevStatusByDefault
        /// adds a delegate only if that delegate isn't already in the list, so repeated refreshes
        /// of one dialog don't add duplicates.
        /// </summary>
        private static readonly List<NetApi.FUNMCMsgCB_L> _readDevStatusCallbacks = new List<NetApi.FUNMCMsgCB_L>();

        /// <summary>
        /// Visibility flags for optional rows. Each is set from the status JSON or the sub-info
        /// JSON inside a DispatcherHelper call, so the property setters run on the UI thread.
        /// </summary>
        private bool _show2WheelVehInfo;
        private bool _ShowAiVoiceVersion;
        private bool _showDiskExtInfo;
        private bool _showMapInfo;
        private bool _showAiInfo;
        private bool _showAiAdasAuth;
        private bool _showAiDsmAuth;
        private bool _showAiBsdAuth;
        private bool _showAiBsd1Auth;
        private bool _showAiBsd2Auth;
        private bool _showAiBsd3Auth;
        private bool _showAiBsd4Auth;
        private bool _showAiBeltAuth;
        private bool _showAiCargoAuth;
        private bool _showAiOverboardAuth;
        private bool _showAiModuleMatchState;
        private bool _showAiBsdRFAuth;
        private bool _showAi360Auth;
        private bool _showBsdFishLAuth;
        private bool _showBsdFishRAuth;
        private bool _showAiDsmAliveAuth;
        private bool _showAiBsdExt1Auth;
        private bool _showAiBsdExt2Auth;
        private bool _showAiBsdExt3Auth;
        private bool _showAiBsdExt4Auth;
        private bool _showSignedChipId;
        private bool _showAudibleAlarmVersion;
        private bool _showOdbVersionInfo;
        private bool _showHardwareVersion;
        private bool _showPositionModulVer;
        private bool _showMultiRecordStatus;
        private bool _showAiMLFaceAuth;
        private bool _showAiMLFaceVer;
        /// <summary>
        /// Number of loads still outstanding: one for device status and one for sub-info.
        /// AfterLoadingCheck decrements it and clears IsBusy at zero or below. OnReloadDevInfo
        /// resets it to 2 before starting both loads again.
        /// </summary>
        private int _loadCount = 2;

        /// <summary>
        /// 关闭
        /// </summary>
        public ICommand CloseCommand { get; private set; }

        /// <summary>
        /// 刷新设备信息
        /// </summary>
        public ICommand RefreshDeviceInfoCommand { get; private set; }

        /// <summary>
        /// 当前绑定数据
        /// </summary>
        public DeviceDetailInfoModel CurrentData { get; }

        /// <summary>
        /// 磁盘数据源
        /// </summary>
        public ObservableCollection<DiskInfoModel> DisksDataSource { get; set; }

        /// <summary>
        /// 通道数据源
        /// </summary>
        public ObservableCollection<ChannelRecordModel> RecordDataSource { get; set; }

        /// <summary>
        /// 加载状态
        /// </summary>
        public string LoadingDeviceInfoState
        {
            get => _loadingDeviceInfoState;
            set => Set(() => LoadingDeviceInfoState, ref _loadingDeviceInfoState, value);
        }
        
        /// <summary>
        /// 是否显示二轮车相关信息
        /// </summary>
        public bool Show2WheelVehInfo
        {
            get => _show2WheelVehInfo;
            // Set in LoadJsonInfo when the raw JSON text contains "SAASExt". The BMS, HMI, MCU,
            // VIN and serial fields are filled from that same section.
            set => Set(() => Show2WheelVehInfo, ref _show2WheelVehInfo, value);
        }

        /// <summary>
        /// 是否显示ai语音版本号
        /// </summary>
        public bool ShowAiVoiceVersion
        {
            get => _ShowAiVoiceVersion;
            set => Set(() => ShowAiVoiceVersion, ref _ShowAiVoiceVersion, value);
        }

        /// <summary>
        /// 是否显示磁盘扩展信息
        /// </summary>
        public bool ShowDiskExtInfo
        {
            get => _showDiskExtInfo;
            set => Set(() => ShowDiskExtInfo, ref _showDiskExtInfo, value);
        }

        /// <summary>
        /// 是否显示地图信息
        /// </summary>
        public bool ShowMapInfo
        {
            // True when the status JSON has extStatus.jtMapInfo. It is rewritten on every JSON
            // status result, so a later result without that key hides the map rows again.
            get => _showMapInfo;
            set => Set(() => ShowMapInfo, ref _showMapInfo, value);
        }

        /// <summary>
        /// 是否显示AI信息
        /// </summary>
        public bool ShowAiInfo
        {
            // True when extStatus.AiInfo exists. The per-algorithm Show*Auth flags below are only
            // recalculated when it does.
            get => _showAiInfo;
            set => Set(() => ShowAiInfo, ref _showAiInfo, value);
        }

        /// <summary>
        /// 是否显示Adas授权状态
        /// </summary>
        public bool ShowAiAdasAuth
        {
            get => _showAiAdasAuth;
            set => Set(() => ShowAiAdasAuth, ref _showAiAdasAuth, value);
        }

        /// <summary>
        /// 是否显示Dsm授权状态
        /// </summary>
        public bool ShowAiDsmAuth
        {
            get => _showAiDsmAuth;
            set => Set(() => ShowAiDsmAuth, ref _showAiDsmAuth, value);
        }

        /// <summary>
        /// 是否显示Bsd授权状态
        /// </summary>
        public bool ShowAiBsdAuth
        {
            get => _showAiBsdAuth;
            set => Set(() => ShowAiBsdAuth, ref _showAiBsdAuth, value);
        }

        /// <summary>
        /// 是否显示Bsd1授权状态
        /// </summary>
        public bool ShowAiBsd1Auth
        {
            get => _showAiBsd1Auth;
            set => Set(() => ShowAiBsd1Auth, ref _showAiBsd1Auth, value);
        }

        /// <summary>
        /// 是否显示Bsd2授权状态
        /// </summary>
        public bool ShowAiBsd2Auth
        {
            get => _showAiBsd2Auth;
            set => Set(() => ShowAiBsd2Auth, ref _showAiBsd2Auth, value);
        }

        /// <summary>
        /// 是否显示Bsd3授权状态
        /// </summary>
        public bool ShowAiBsd3Auth
        {
            get => _showAiBsd3Auth;
            set => Set(() => ShowAiBsd3Auth, ref _showAiBsd3Auth, value);
        }

        /// <summary>
        /// 是否显示Bsd4授权状态
        /// </summary>
        public bool ShowAiBsd4Auth
        {
            get => _showAiBsd4Auth;
            set => Set(() => ShowAiBsd4Auth, ref _showAiBsd4Auth, value);
        }

        /// <summary>
        /// 是否显示安全带授权状态
        /// </summary>
        public bool ShowAiBeltAuth
        {
            get => _showAiBeltAuth;
            set => Set(() => ShowAiBeltAuth, ref _showAiBeltAuth, value);
        }

        /// <summary>
        /// 是否显示货物监控授权状态
        /// </summary>
        public bool ShowAiCargoAuth
        {
            get => _showAiCargoAuth;
            set => Set(() => ShowAiCargoAuth, ref _showAiCargoAuth, value);
        }

        /// <summary>
        /// 是否显示车外监控授权状态
        /// </summary>
        public bool ShowAiOverboardAuth
        {
            get => _showAiOverboardAuth;
            set => Set(() => ShowAiOverboardAuth, ref _showAiOverboardAuth, value);
        }

        /// <summary>
        /// 是否显示Ai模块匹配状态
        /// </summary>
        public bool ShowAiModuleMatchState
        {
            get => _showAiModuleMatchState;
            set => Set(() => ShowAiModuleMatchState, ref _showAiModuleMatchState, value);
        }

        /// <summary>
        /// 是否显示雷达模块授权状态
        /// </summary>
        public bool ShowAiBsdRFAuth
        {
            get => _showAiBsdRFAuth;
            set => Set(() => ShowAiBsdRFAuth, ref _showAiBsdRFAuth, value);
        }

        /// <summary>
        /// 是否显示360授权状态
        /// </summary>
        public bool ShowAi360Auth
        {
            get => _showAi360Auth;
            set => Set(() => ShowAi360Auth, ref _showAi360Auth, value);
        }

        /// <summary>
        /// 是否显示 BSD鱼眼左
        /// </summary>
        public bool ShowBsdFishLAuth
        {
            get => _showBsdFishLAuth;
            set => Set(() => ShowBsdFishLAuth, ref _showBsdFishLAuth, value);
        }

        /// <summary>
        /// 是否显示BSD鱼眼右
        /// </summary>
        public bool ShowBsdFishRAuth
        {
            get => _showBsdFishRAuth;
            set => Set(() => ShowBsdFishRAuth, ref _showBsdFishRAuth, value);
        }

        /// <summary>
        /// 是否显示DMS 休眠/活动状态
        /// </summary>
        public bool ShowAiDsmAliveAuth
        {
            get => _showAiDsmAliveAuth;
            set => Set(() => ShowAiDsmAliveAuth, ref _showAiDsmAliveAuth, value);
        }

        /// <summary>
        /// 是否显示BSD扩展算法扩展项授权状态
        /// </summary>
        public bool ShowAiBsdExt1Auth
        {
            get => _showAiBsdExt1Auth;
            set => Set(() => ShowAiBsdExt1Auth, ref _showAiBsdExt1Auth, value);
        }

        /// <summary>
        /// 是否显示BSD扩展算法扩展项授权状态2
        /// </summary>
        public bool ShowAiBsdExt2Auth
        {
            get => _showAiBsdExt2Auth;
            set => Set(() => ShowAiBsdExt2Auth, ref _showAiBsdExt2Auth, value);
        }

        /// <summary>
        /// 是否显示BSD扩展算法扩展项授权状态3
        /// </summary>
        public bool ShowAiBsdExt3Auth
        {
            get => _showAiBsdExt3Auth;
            set => Set(() => ShowAiBsdExt3Auth, ref _showAiBsdExt3Auth, value);
        }

        /// <summary>
        /// 是否显示BSD扩展算法扩展项授权状态4
        /// </summary>
        public bool ShowAiBsdExt4Auth
        {
            get => _showAiBsdExt4Auth;
            set => Set(() => ShowAiBsdExt4Auth, ref _showAiBsdExt4Auth, value);
        }

        /// <summary>
        /// 是否显示签名芯片ID
        /// </summary>
        public bool ShowSignedChipId
        {
            // Shown only when AiModule.SignedChipId is not null or empty, as checked by
            // IsNotNullAndEmpty in LoadAiInfo.
            get => _showSignedChipId;
            set => Set(() => ShowSignedChipId, ref _showSignedChipId, value);
        }

        /// <summary>
        /// 是否显示声光报警阵列版本信息
        /// </summary>
        public bool ShowAudibleAlarmVersion
        {
            get => _showAudibleAlarmVersion;
            set => Set(() => ShowAudibleAlarmVersion, ref _showAudibleAlarmVersion, value);
        }

        /// <summary>
        /// 是否ODB版本号信息
        /// </summary>
        public bool ShowOdbVersionInfo
        {
            get => _showOdbVersionInfo;
            set => Set(() => ShowOdbVersionInfo, ref _showOdbVersionInfo, value);
        }

        /// <summary>
        /// 是否显示硬件版本信息
        /// </summary>
        public bool ShowHardwareVersion
        {
            get => _showHardwareVersion;
            set => Set(() => ShowHardwareVersion, ref _showHardwareVersion, value);
        }

        /// <summary>
        /// 是否显示定位模块版本号
        /// </summary>
        public bool ShowPositionModulVer
        {
            get => _showPositionModulVer;
            set => Set(() => ShowPositionModulVer, ref _showPositionModulVer, value);
        }

        /// <summary>
        /// 是否显示并行录像
        /// </summary>
        public bool ShowMultiRecordStatus
        {
            // Only assigned while a DiskExtInfo array is being processed. It compares the
            // application version with Constant.AppVersion2023, so older application versions
            // never show the parallel-recording column.
            get => _showMultiRecordStatus;
            set => Set(() => ShowMultiRecordStatus, ref _showMultiRecordStatus, value);
        }

        /// <summary>
        /// 是否显示ML人脸授权状态
        /// </summary>
        public bool ShowAiMLFaceAuth
        {
            get => _showAiMLFaceAuth;
            set => Set(() => ShowAiMLFaceAuth, ref _showAiMLFaceAuth, value);
        }
        
        /// <summary>
        /// 是否显示ML人脸算法版本
        /// </summary>
        public bool ShowAiMLFaceVer
        {
            // Set to true when AiModule.MLVer exists. No shown line sets it back to false, so once
            // shown it stays shown for the life of this view model.
            get => _showAiMLFaceVer;
            set => Set(() => ShowAiMLFaceVer, ref _showAiMLFaceVer, value);
        }

        /// <summary>
        ///  设备Id
        /// </summary>
        public string DevId { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// Runs before OnLoaded. Collections and callback delegates must exist before any native
        /// request can call back into this instance.
        /// </summary>
        public DeviceDetailViewModel()
        {
            CurrentData = new DeviceDetailInfoModel();
            DisksDataSource = new ObservableCollection<DiskInfoModel>();
            RecordDataSource = new ObservableCollection<ChannelRecordModel>();

            // Binding the method groups here creates the delegate objects once. Every later
            // registration hands the native layer these same instances.
            _readDevStatusCallback = ReadDevStatusCallback;
            _funDownDevSubInfoCbEx = OnDownDevSubInfoCbEx;
            _funDownStatusCb = OnDownStatusCb;

            // Services are resolved before the commands are built because both command handlers
            // use _networkService.
            InitIoc();
            InitCommand();
        }

        private void InitIoc()
        {
            // Resolved from the global service locator, so the view model can be built with a
            // parameterless constructor.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
        }

        private void InitCommand()
        {
            // OnClose stops both downloads. It doesn't close the dialog itself.
            CloseCommand = new DelegateCommand(OnClose);
            RefreshDeviceInfoCommand = new DelegateCommand(OnReloadDevInfo);
        }

        #endregion

        #region Action

        /// <summary>
        /// 刷新辅助信息
        /// </summary>
        private void OnReloadDevInfo()
        {
            // Restores the two-load count before restarting. Without the reset, earlier decrements
            // would leave the counter at or below zero, and IsBusy would clear as soon as the
            // first load finishes.
            _loadCount = 2;
            // Reloads base info and, for an online device, starts the status request.
            OnRefreshDevInfo();
            // Starts sub-info again. This only has an effect when no sub-info session is still
            // open.
            StartDownDevSubInfo(DevId);
        }

        /// <summary>
        /// 刷新设备信息
        /// </summary>
        private void OnRefreshDevInfo()
        {
            // DeviceManager is the source of the device record. DevId must already be set,
            // otherwise the lookup finds nothing.
            var device = DeviceManager.Instance.GetDevice(DevId);
            // An unknown device leaves the dialog empty and IsBusy untouched.
            if (device is null)
            {
                return;
            }

            // Base fields are filled for offline devices as well. Only the status request below
            // depends on the device being online.
            LoadBaseInfo(device);

            // An IOnline value of 1 counts as online. Any other value skips the status request and
            // leaves IsBusy as it was.
            if (device.IOnline == 1)
            {
                // Set before the request. AfterLoadingCheck clears it once _loadCount reaches
                // zero.
                IsBusy = true;
                LoadDevStatusByJson();
            }
        }

        /// <summary>
        /// 读取设备状态
        /// </summary>
        private void LoadDevStatusByDefault()
        {
            // The static list is shared across dialogs, possibly on different threads, so both the
            // Contains check and the Add run under the same lock.
            lock (_readDevStatusCallbacks)
            {
                if (!_readDevStatusCallbacks.Contains(_readDevStatusCallback))
                {
                    _readDevStatusCallbacks.Add(_readDevStatusCallback);
                }
            }
            // Asks for device status with this instance's handle as user data. The reply arrives
            // in ReadDevStatusCallback, which releases the message through MCReleaseMsg.
            var nResult = _networkService.MCReadDevStatus(DevId, this.GetHandle(), _readDevStatusCallback);
            // A zero result only means the request was accepted. The wait message stays until the
            // callback replaces it.
            if (nResult == 0)
            {
                //提示设备正在应答，请稍等 
                LoadingDeviceInfoState = ResourceHelper.FindKey("WaitForRefreshDevStatusTip");
            }
            else
            {
                // On immediate failure no callback will arrive, so the error text is shown and the
                // status load is counted as finished here.
                LoadingDeviceInfoState = ErrorHelper.GetErrorString(nResult);
                AfterLoadingCheck();
            }
        }

        /// <summary>
        /// Preferred status path. Each failure point falls back to LoadDevStatusByDefault, so a
        /// device that can't serve JSON status still gets status through the older read.
        /// </summary>
        private void LoadDevStatusByJson()
        {
            // A nonzero return from opening the download means no handle is usable, so the code
            // goes straight to the fallback without registering anything.
            if (_networkService.NETCLIENT_JsonOpenDown(ref _jsonDownHandle, (int)NetMediaType.NET_HS_MEDIA_TYPE_CMD, 84, 85) != 0)
            {
                LoadDevStatusByDefault();
                return;
            }

            // Registers OnDownStatusCb with this instance's handle as user data.
            // ReleaseDownJsonInfo later replaces it with null.
            _networkService.NETCLIENT_JsonRegDownCB(_jsonDownHandle, this.GetHandle(), _funDownStatusCb);

            // The request carries the device id and ReqType 1. It is serialized with
            // Newtonsoft.Json, and its string length is passed alongside.
            var jsonRequest = new JsonRequestModel { DevId = DevId, ReqType = 1 };
            var jsonStr = JsonConvert.SerializeObject(jsonRequest);
            _networkService.NETCLIENT_JsonSetDownReq(_jsonDownHandle, jsonStr, jsonStr.Length);

            // Zero means the download started. Results then arrive through OnDownStatusCb with
            // message types 1, 2 and 3.
            if (_networkService.NETCLIENT_JsonStartDown(_jsonDownHandle) == 0)
            {
                // 提示设备正在应答，请稍等 
                LoadingDeviceInfoState = ResourceHelper.FindKey("WaitForRefreshDevStatusTip");
            }
            else
            {
                // The handle is released before the fallback read, so the JSON session doesn't
                // stay open alongside MCReadDevStatus.
                StopDownJsonInfo();
                LoadDevStatusByDefault();
            }
        }

        private void OnClose()
        {
            // Sub-info is stopped first. StopDownDevSubInfo also runs AfterLoadingCheck before
            // releasing its handle.
            StopDownDevSubInfo();
            StopDownJsonInfo();
        }

        /// <summary>
        /// 停止下载Json设备状态
        /// </summary>
        private void StopDownJsonInfo()
        {
            ReleaseDownJsonInfo();
        }

        private void ReleaseDownJsonInfo()
        {
            // Runs on a thread-pool task so the stop and close calls don't block the caller, which
            // may be the UI thread or a native callback.
            Task.Run(() =>
            {
                if (_jsonDownHandle != 0)
                {
                    // The callback is replaced with null before the stop and close calls, so the
                    // session is no longer registered to call OnDownStatusCb when it is torn down.
                    _networkService.NETCLIENT_JsonRegDownCB(_jsonDownHandle, this.GetHandle(), null);
                    _networkService.NETCLIENT_JsonStopDown(_jsonDownHandle);
                    _networkService.NETCLIENT_JsonCloseDown(_jsonDownHandle);
                    // Resetting the handle lets a later LoadDevStatusByJson open a fresh session,
                    // and makes any repeated release a no-op.
                    _jsonDownHandle = 0;
                }
            });
        }

        /// <summary>
        /// 读取设备状态回调
        /// </summary>
        /// <param name="pmsg"></param>
        /// <param name="pusr"></param>
        private void ReadDevStatusCallback(IntPtr pmsg, IntPtr pusr)
        {
            // Counts the status load as finished before the message is parsed, so IsBusy can clear
            // even when the message is for another device.
            AfterLoadingCheck();

            // The message struct is read from native memory. pParam[0] carries the device id, and
            // on success pParam[1] points at a GPSDeviceStatus_S.
            var msg = pmsg.IntPtrToStruct<GPSMCMsg_S>();

            // Without a device-id pointer there is nothing to match, so processing stops here.
            if (msg.pParam[0] == IntPtr.Zero)
            {
                return;
            }

            // Reads a fixed 31-byte id buffer and decodes it as UTF-8. It must equal DevId
            // exactly, or the message is ignored.
            var strDevId = CommonHelper.ReadBytesFromPtr(msg.pParam[0], 31).BytesToString(Encoding.UTF8);

            // The callback delegate is shared through a static list and may receive replies for
            // other devices. This check keeps them out of this dialog.
            if (strDevId.Equals(DevId))
            {
                var device = DeviceManager.Instance.GetDevice(DevId);
                if (device is not null)
                {
                    LoadBaseInfo(device);
                }

                // A zero nResult is success. Any other value is mapped to an error string below.
                if (msg.nResult == 0)
                {
                    LoadingDeviceInfoState = ResourceHelper.FindKey("RefreshDevStatusSuccessTip");

                    // The status struct is only read when the message has a second parameter slot.
                    if (msg.pParam.Length > 1)
                    {
                        // Converts the native struct into DevStatusModel. LoadDevStatus then
                        // updates the UI on the dispatcher.
                        var devStatus = DevStatusDto.ConvertDto(msg.pParam[1].IntPtrToStruct<GPSDeviceStatus_S>());
                        LoadDevStatus(strDevId, devStatus);
                    }
                }
                else
                {
                    // 异步提示
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        LoadingDeviceInfoState = ErrorHelper.GetErrorString(msg.nResult);
                    });
                }
            }

            // The message memory is handed back to the network layer after its contents have been
            // copied out.
            _networkService.MCReleaseMsg(pmsg);
        }

        /// <summary>
        /// json 下载回调
        /// </summary>
        /// <param name="nType">消息类型</param>
        /// <param name="pData">Data pointer</param>
        /// <param name="pUsr">Usr data</param>
        private void OnDownStatusCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            // Message type 1 is a status payload, 2 is failure and 3 is completion, as handled by
            // the branches below.
            CommonHelper.Info($"[OnDownStatusCb] nMsgType={nType}");

            //成功
            if (1 == nType)
            {
                // 解析设备状态状态
                var structSize = Marshal.SizeOf<GPSDeviceStatus_S>();

                // The payload starts with a full GPSDeviceStatus_S. Its bytes are copied into
                // managed memory and then into a fresh unmanaged block, so the struct is read from
                // memory this method owns.
                byte[] structBytes = new byte[structSize];

                // 将非托管内存数据复制到托管内存
                Marshal.Copy(pData, structBytes, 0, structSize);
                // 在堆上分配内存
                IntPtr ucStrPoint = Marshal.AllocHGlobal(structSize);
                // 托管代码中的数据复制到刚刚开辟的内存中
                Marshal.Copy(structBytes, 0, ucStrPoint, structSize);

                // PtrToStructure 函数将一个指针转换为结构体类型  
                var structData = ucStrPoint.IntPtrToStruct<GPSDeviceStatus_S>();

                // The try/finally frees the allocated block even if device lookup or conversion
                // throws.
                try
                {
                    var device = DeviceManager.Instance.GetDevice(DevId);
                    if (device is not null)
                    {
                        LoadBaseInfo(device);

                        var devStatus = DevStatusDto.ConvertDto(structData);
                        LoadDevStatus(DevId, devStatus);
                    }
                }
                finally
                {
                    // 释放分配的空间 
                    Marshal.FreeHGlobal(ucStrPoint);
                }

                // After the fixed struct, the same buffer holds a length-prefixed JSON extension.
                // LoadJsonInfo reads it using the struct size as offset. LoadDevStatus was called
                // before it, so the struct-based disk grid is posted first, and the JSON diskInfo
                // list, when present, clears and replaces it.
                LoadJsonInfo(pData, structSize);
            }
            // 失败 兼容过低的设备版本
            else if (2 == nType)
            {
                // A failed JSON download releases its handle and retries through MCReadDevStatus.
                // The status load is not counted as finished here, because ReadDevStatusCallback
                // or the fallback's error path does that.
                StopDownJsonInfo();
                LoadDevStatusByDefault();
            }
            // 完成
            else if (3 == nType)
            {
                // 通知线程完成
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // The success text is posted to the UI thread because this callback arrives
                    // from the native layer.
                    LoadingDeviceInfoState = ResourceHelper.FindKey("RefreshDevStatusSuccessTip");
                });

                // Completion counts the status load as finished, then releases the JSON session on
                // a background task.
                AfterLoadingCheck();
                StopDownJsonInfo();
            }
            
        }

        /// <summary>
        /// 加载Json信息
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="statusSize"></param>
        private void LoadJsonInfo(IntPtr pData, int statusSize)
        {
            //设备状态扩展json数据  oJson.pJson=[json长度int][json数据]
            int jsonLen = Marshal.ReadInt32(pData, statusSize);

            // Layout after the struct: a 4-byte int length, then that many UTF-8 bytes. For
            // example, with jsonLen 120 the bytes are copied from offset structSize + 4 up to
            // structSize + 124. A length of zero or less skips all JSON handling.
            if (jsonLen > 0)
            {
                // Skips the 4-byte length prefix to reach the first JSON byte.
                var jPrtStartPoint = IntPtr.Add(pData, statusSize + 4);
                byte[] bytes = new byte[jsonLen];
                Marshal.Copy(jPrtStartPoint, bytes, 0, jsonLen);

                // The decoded text is also checked for "SAASExt" before parsing, so the two-wheel
                // flag is set even when the JSON fails to parse.
                string jsonData = CommonHelper.GetStringFromBytes(bytes, Encoding.UTF8);

                // An empty string leaves every JSON-driven flag and field as it was.
                if (string.IsNullOrEmpty(jsonData))
                {
                    return;
                }

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // This is a plain substring test on the raw text, not a lookup of a JSON path.
                    Show2WheelVehInfo = jsonData.Contains("SAASExt");
                });

                CommonHelper.LogDebug($"json data received from server:{jsonData}");

                try
                {
                    // Parsing and every section below sit inside one try. Any exception is logged,
                    // and the sections after the failing one are skipped.
                    var jsonObj = JsonConvert.DeserializeObject<JObject>(jsonData);

                    if (jsonObj is null)
                    {
                        return;
                    }

                    // JSONPath lookup. SelectToken returns null when any step of the path is
                    // missing.
                    var mapToken = jsonObj.SelectToken("$.extStatus.jtMapInfo");

                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // Written on every parse, so the map rows hide when a later result lacks
                        // jtMapInfo.
                        ShowMapInfo = mapToken is not null;
                    });
                    
                    // Map fields are only written when the token exists. Otherwise the values from
                    // the last result stay in CurrentData, although their rows are hidden.
                    if (mapToken is not null)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            // activated is turned into the localized Yes or No text, and version
                            // is shown as is.
                            var activated = mapToken.GetToken<bool>("$.activated");
                            var version = mapToken.GetToken<string>("$.version");

                            CurrentData.MapActivated = activated ? ResourceHelper.FindKey("Yes") : ResourceHelper.FindKey("No");
                            CurrentData.MapVersion = version;
                        });
                    }

                    // AI authorisation rows are driven by extStatus.AiInfo. See LoadAiInfo.
                    LoadAiInfo(jsonObj);
                    // The diskInfo array holds size and serial data. DiskExtInfo, passed along
                    // with it, adds file system, state and type per position.
                    var diskInfoToken = jsonObj.SelectToken("$.diskInfo");
                    if (diskInfoToken is not null)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            // Runs on the UI thread because it clears and refills DisksDataSource.
                            GetDiskInfoFromJsonData(diskInfoToken, jsonObj.SelectToken("$.extStatus.DiskExtInfo"));
                        });
                    }

                    //音响信息
                    var terminalTokenInfo = jsonObj.SelectToken("$.extStatus.TerminalInfo");
                    if (terminalTokenInfo is not null)
                    {
                        // Speaker alarm version. Its row is shown only when the value is
                        // non-empty.
                        var audibleAlarmVer = terminalTokenInfo.GetToken<string>("$.AlarmVoliceVer");
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            ShowAudibleAlarmVersion = !string.IsNullOrEmpty(audibleAlarmVer);
                            CurrentData.AudibleAlarmVersion = audibleAlarmVer;
                        });
                    }

                    //obd信息
                    var obdStateToken = jsonObj.SelectToken("$.extStatus.OBDStatus");
                    // OBD rows are processed only when extStatus.OBDStatus exists.
                    if (obdStateToken is not null)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            // Shown first, then status 0 below hides it again.
                            ShowOdbVersionInfo = obdStateToken is not null;

                            // The numeric provider code is turned into text by
                            // VehicleStatusHelper.GetObdProviderTypeDesc.
                            var provider = obdStateToken.GetToken<int>("$.provider");
                            CurrentData.ObdProvider = VehicleStatusHelper.GetObdProviderTypeDesc(provider);

                            CurrentData.ObdHardwareVer = obdStateToken.GetToken<string>("$.HardwareVer");
                            CurrentData.ObdFirmwareVer = obdStateToken.GetToken<string>("$.FirmwareVer");

                            var status = obdStateToken.GetToken<int>("$.status");
                            // Status -1 shows the device's own message text, and 1 shows the
                            // localized normal-working text. 0 hides the OBD rows. Other values
                            // keep the rows visible and leave ObdStatus unchanged.
                            if (status == -1)
                            {
                                CurrentData.ObdStatus = obdStateToken.GetToken<string>("$.message");
                            }
                            else if (status == 1)
                            {
                                CurrentData.ObdStatus = ResourceHelper.FindKey("WorkingStatusNormal");
                            }
                            else if (status == 0)
                            {
                                ShowOdbVersionInfo = false;
                            }
                        });
                    }

                    // Same substring test as above. The section is then looked up by path and may
                    // still be null if the text appears elsewhere in the JSON.
                    if (jsonData.Contains("SAASExt"))
                    {
                        var twoWheelVeh = jsonObj.SelectToken("$.extStatus.SAASExt");
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            if (twoWheelVeh is not null)
                            {
                                CurrentData.BMSVer = twoWheelVeh.GetToken<string>("$.BMSVer");
                                CurrentData.HMIVer = twoWheelVeh.GetToken<string>("$.HMIVer");
                                CurrentData.MCUVer = twoWheelVeh.GetToken<string>("$.MCUVer");
                                CurrentData.VIN = twoWheelVeh.GetToken<string>("$.VIN");
                                CurrentData.VehSerialNum = twoWheelVeh.GetToken<string>("$.VehSerialNum");
                            }
                        });
                    }
                }
                catch (Exception e)
                {
                    // Parse or lookup failures are logged together with the raw JSON and otherwise
                    // ignored. The dialog keeps whatever fields were already set.
                    CommonHelper.LogDebug($"read map info json data is: {jsonData},error message:{e.Message}");
                }
            }
        }

        /// <summary>
        /// 加载AI信息
        /// </summary>
        /// <param name="jsonObj"></param>
        private void LoadAiInfo(JObject jsonObj)
        {
            // All AI values come from extStatus.AiInfo. The Bsd1 to Bsd4 tokens are looked up
            // separately, because whether those keys exist decides how their rows are calculated.
            var aiInfoToken = jsonObj.SelectToken("$.extStatus.AiInfo");

            // Only presence matters for these four tokens. Their values are read again from
            // aiInfoToken with a -1 fallback.
            var bsd1AutoToken = jsonObj.SelectToken("$.extStatus.AiInfo.Bsd1Auth");
            var bsd2AutoToken = jsonObj.SelectToken("$.extStatus.AiInfo.Bsd2Auth");
            var bsd3AutoToken = jsonObj.SelectToken("$.extStatus.AiInfo.Bsd3Auth");
            var bsd4AutoToken = jsonObj.SelectToken("$.extStatus.AiInfo.Bsd4Auth");

            // These two flags are written even when AiInfo is missing, which hides the whole AI
            // section for such a result.
            DispatcherHelper.Run(() =>
            {
                ShowAiInfo = aiInfoToken is not null;
                ShowAiVoiceVersion = jsonObj.SelectToken("$.extStatus.AiInfo.AiModule.AiVoiceVersion") is not null;
            });

            // Without AiInfo the per-algorithm flags and texts keep their previous values.
            if (aiInfoToken is not null)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // -1 is passed as the fallback for every missing key. The Bsd1 and Bsd2 checks
                    // below treat -1 as no value.
                    int adasAuthState = aiInfoToken.GetToken("$.AdasAuth", -1);
                    int dsmAuthState = aiInfoToken.GetToken("$.DsmAuth", -1);
                    int bsdAuthState = aiInfoToken.GetToken("$.BsdAuth", -1);
                    int beltAuthState = aiInfoToken.GetToken("$.BeltAuthStat", -1);
                    int cargoAuthState = aiInfoToken.GetToken("$.CargoAuthStat", -1);
                    int overBoardAuthState = aiInfoToken.GetToken("$.OverBoardAuthStat", -1);
                    int bsdRFAuthState = aiInfoToken.GetToken("$.BsdRFAuth", -1);
                    int full360AuthState = aiInfoToken.GetToken("$.360Auth", -1);
                    int bsdFishLAuthState = aiInfoToken.GetToken("$.BsdFishLAuth", -1);
                    int bsdFishRAuthState = aiInfoToken.GetToken("$.BsdFishRAuth", -1);
                    int dsmAliveAuthState = aiInfoToken.GetToken("$.DsmAliveAuth", -1);
                    int bsdExt1AuthState = aiInfoToken.GetToken("$.BsdExt1Auth", -1);
                    int bsdExt2AuthState = aiInfoToken.GetToken("$.BsdExt2Auth", -1);
                    int bsdExt3AuthState = aiInfoToken.GetToken("$.BsdExt3Auth", -1);
                    int bsdExt4AuthState = aiInfoToken.GetToken("$.BsdExt4Auth", -1);
                    int mlFaceAuth = aiInfoToken.GetToken("$.MLFaceAuth", -1);

                    // Read without an explicit fallback. ShowAuthStatus and GetMatchState decide
                    // from the resulting value whether anything is shown.
                    int moduleMatchState = aiInfoToken.GetToken<int>("$.AiModule.MatchState");
                    string signedChipId = aiInfoToken.GetToken<string>("$.AiModule.SignedChipId");

                    // MLVer is optional. The version text is only written when the token exists.
                    var mlVerToken = aiInfoToken.SelectToken("$.AiModule.MLVer");
                    if (mlVerToken is not null)
                    {
                        ShowAiMLFaceVer = true;
                        CurrentData.MlFaceVer = mlVerToken.ToObject<string>();
                    }
                    
                    // The chip id row needs a string that is neither null nor empty.
                    ShowSignedChipId = signedChipId.IsNotNullAndEmpty();
                    ShowAiAdasAuth = ShowAuthStatus(adasAuthState);
                    ShowAiDsmAuth = ShowAuthStatus(dsmAuthState);
                    ShowAiBsdAuth = ShowAuthStatus(bsdAuthState);
                    ShowAiBeltAuth = ShowAuthStatus(beltAuthState);
                    ShowAiCargoAuth = ShowAuthStatus(cargoAuthState);
                    ShowAiOverboardAuth = ShowAuthStatus(overBoardAuthState);
                    ShowAi360Auth = ShowAuthStatus(full360AuthState);
                    ShowAiBsdRFAuth = ShowAuthStatus(bsdRFAuthState);
                    ShowBsdFishLAuth = ShowAuthStatus(bsdFishLAuthState);
                    ShowBsdFishRAuth = ShowAuthStatus(bsdFishRAuthState);
                    ShowAiDsmAliveAuth = ShowAuthStatus(dsmAliveAuthState);
                    ShowAiBsdExt1Auth = ShowAuthStatus(bsdExt1AuthState);
                    ShowAiBsdExt2Auth = ShowAuthStatus(bsdExt2AuthState);
                    ShowAiBsdExt3Auth = ShowAuthStatus(bsdExt3AuthState);
                    ShowAiBsdExt4Auth = ShowAuthStatus(bsdExt4AuthState);
                    ShowAiMLFaceAuth = ShowAuthStatus(mlFaceAuth);

                    // Without a Bsd1Auth key, the Bsd1 row is derived from the older keys. It is
                    // shown if BsdAuth or BsdFishRAuth has any value. For example, BsdAuth missing
                    // and BsdFishRAuth 1 gives true.
                    if (bsd1AutoToken is null)
                    {
                        // Only -1, the fallback, counts as absent. Any other number, including
                        // values that ShowAuthStatus rejects, shows the row.
                        ShowAiBsd1Auth = (bsdAuthState != -1 || bsdFishRAuthState != -1);
                    }
                    else
                    {
                        int bsd1AuthType = aiInfoToken.GetToken("$.Bsd1Auth", -1);
                        ShowAiBsd1Auth = (bsd1AuthType != -1);
                    }

                    // Bsd2 uses the same rule with BsdRFAuth and BsdFishLAuth as the older keys.
                    if (bsd2AutoToken is null)
                    {
                        ShowAiBsd2Auth = (bsdRFAuthState != -1 || bsdFishLAuthState != -1);
                    }
                    else
                    {
                        int bsd2AuthType = aiInfoToken.GetToken("$.Bsd2Auth", -1);
                        ShowAiBsd2Auth = (bsd2AuthType != -1);
                    }

                    // Bsd3 and Bsd4 have no older keys, so their rows and texts are only touched
                    // when their own key exists.
                    if (bsd3AutoToken is not null)
                    {
                        int bsd3AuthType = aiInfoToken.GetToken("$.Bsd3Auth", -1);
                        ShowAiBsd3Auth = (bsd3AuthType != -1);
                        // Only an exact 1 gives the success text. Every other value, including 0
                        // or 2, gives the failed text.
                        CurrentData.Bsd3AuthStatus = (bsd3AuthType == 1) ? ResourceHelper.FindKey("AISetAuthSuc") : ResourceHelper.FindKey("AISetAuthFailed");
                    }

                    if (bsd4AutoToken is not null)
                    {
                        int bsd4AuthType = aiInfoToken.GetToken("$.Bsd4Auth", -1);
                        ShowAiBsd4Auth = (bsd4AuthType != -1);
                        CurrentData.Bsd4AuthStatus = (bsd4AuthType == 1) ? ResourceHelper.FindKey("AISetAuthSuc") : ResourceHelper.FindKey("AISetAuthFailed");
                    }

                    // Bsd1 and Bsd2 texts are always derived from the older keys, even when
                    // Bsd1Auth or Bsd2Auth is present. For example, BsdAuth 0 and BsdFishRAuth 1
                    // gives the success text.
                    CurrentData.Bsd1AuthStatus = (bsdAuthState == 1 || bsdFishRAuthState == 1) ? ResourceHelper.FindKey("AISetAuthSuc") : ResourceHelper.FindKey("AISetAuthFailed");
                    CurrentData.Bsd2AuthStatus = (bsdRFAuthState == 1 || bsdFishLAuthState == 1) ? ResourceHelper.FindKey("AISetAuthSuc") : ResourceHelper.FindKey("AISetAuthFailed");
                    
                    // The match-state row uses the same three-value test as the authorisation
                    // rows.
                    ShowAiModuleMatchState = ShowAuthStatus(moduleMatchState);
                    CurrentData.AdasAuthStatus = GetAuthStatus(adasAuthState);
                    CurrentData.DsmAuthStatus = GetAuthStatus(dsmAuthState);
                    CurrentData.BsdAuthStatus = GetAuthStatus(bsdAuthState);
                    CurrentData.BeltAuthStatus = GetAuthStatus(beltAuthState);
                    CurrentData.CargoAuthStatus = GetAuthStatus(cargoAuthState);
                    CurrentData.OverboardAuthStatus = GetAuthStatus(overBoardAuthState);
                    CurrentData.BsdRFAuthStatus = GetAuthStatus(bsdRFAuthState);
                    CurrentData.Full360AuthStatus = GetAuthStatus(full360AuthState);
                    CurrentData.BsdFishLAuthStatus = GetAuthStatus(bsdFishLAuthState);
                    CurrentData.BsdFishRAuthStatus = GetAuthStatus(bsdFishRAuthState);
                    CurrentData.DsmAliveAuthStatus = GetAuthStatus(dsmAliveAuthState);
                    CurrentData.BsdExt1AuthStatus = GetAuthStatus(bsdExt1AuthState);
                    CurrentData.BsdExt2AuthStatus = GetAuthStatus(bsdExt2AuthState);
                    CurrentData.BsdExt3AuthStatus = GetAuthStatus(bsdExt3AuthState);
                    CurrentData.BsdExt4AuthStatus = GetAuthStatus(bsdExt4AuthState);
                    CurrentData.MlFaceStatus = GetAuthStatus(mlFaceAuth);


                    CurrentData.SignedChipId = signedChipId;
                    // Version strings are trimmed with ?. so a missing key stays null instead of
                    // throwing.
                    CurrentData.AiModuleVer = aiInfoToken.GetToken<string>("$.AiModule.Ver")?.Trim();
                    CurrentData.AiModuleMatchVer = aiInfoToken.GetToken<string>("$.AiModule.MatchVer")?.Trim();
                    CurrentData.AiModuleMatchState = GetMatchState(moduleMatchState);
                    CurrentData.AiVoiceVersion = aiInfoToken.GetToken<string>("$.AiModule.AiVoiceVersion")?.Trim();
                });
            }
        }
        

        /// <summary>
        /// 获取磁盘信息
        /// </summary>
        /// <param name="diskInfoToken"></param>
        /// <param name="diskExtInfoToken"></param>
        private void GetDiskInfoFromJsonData(JToken diskInfoToken, JToken diskExtInfoToken)
        {
            // Disk extension columns are visible only when DiskExtInfo exists, whether or not its
            // array has entries.
            ShowDiskExtInfo = diskExtInfoToken is not null;

            // The list is cleared before parsing. If parsing throws, the grid stays empty and
            // DiskNum becomes 0.
            DisksDataSource.Clear();
            try
            {
                List<DiskInfoModel> disks = new List<DiskInfoModel>();

                if (diskInfoToken is not null)
                {
                    // Disks are built in array order, and index 0 is shown as name "1". Sizes are
                    // divided by 100 and formatted with two decimals, so volumeTotal 50000 becomes
                    // "500.00G".
                    var diskJsonToken = diskInfoToken.ToObject<JArray>();
                    diskJsonToken?.ToList().ForEach(disk =>
                    {
                        disks.Add(new DiskInfoModel()
                        {
                            DiskName = string.Format("{0}", disk.GetToken<int>("$.index") + 1),
                            TotalSpace =
                                string.Format("{0:n2}G", disk.GetToken<uint>("$.volumeTotal") / 100.00),
                            AvailableSpace =
                                string.Format("{0:n2}G", disk.GetToken<uint>("$.freeSpace") / 100.00),
                            DiskSerial = disk.GetToken<string>("$.sn")
                        });
                    });
                }

                // Pattern match on an empty property pattern: it is true only when DiskExtInfo
                // converts to a non-null array. This makes a missing token and a non-array token
                // both skip the block.
                if (diskExtInfoToken?.ToObject<JArray>()?.ToList() is { } diskExt)
                {
                    //是否显示并行录像显示
                    ShowMultiRecordStatus = _appGlobalData.AppVersion >= Constant.AppVersion2023;

                    // Extension entries are matched to disks by position, not by the index field.
                    for (int i = 0; i < diskExt.Count; i++)
                    {
                        int diskStatus = diskExt[i].GetToken<int>("$.State");
                        int diskFileSysType = diskExt[i].GetToken<int>("$.Format");
                        byte diskType = diskExt[i].GetToken<byte>("$.DiskType");
                        // DiskType packs two values into one byte: the high nibble is the type,
                        // the low nibble the index. For example, 0x21 gives type 2 and index 1.
                        int diskTypeExt = (diskType >> 4) & 0x0F;
                        int diskIndex = diskType & 0x0F;

                        // Extra extension entries beyond the diskInfo count are ignored. Disks
                        // without an extension entry keep empty extension fields.
                        if (i < disks.Count)
                        {
                            disks[i].DiskFileSys = GetDiskFileSysTypeDesc(diskFileSysType);
                            disks[i].DiskStatus = GetDiskStatusTypeDesc(diskStatus);
                            disks[i].DiskType = GetDiskTypeExtDesc(diskTypeExt, diskIndex);
                        }
                    }
                }

                // The whole list is added at once after all extension data has been merged in.
                DisksDataSource.AddRange(disks);
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug($"GetDiskInfoFromJsonData:{e.Message}");
            }

            // DiskNum follows the grid, so it counts only the disks that made it into
            // DisksDataSource.
            CurrentData.DiskNum = DisksDataSource.Count;
        }

        /// <summary>
        /// 获取磁盘类型
        /// </summary>
        /// <param name="diskType"></param>
        /// <param name="diskIndex"></param>
        /// <returns></returns>
        private string GetDiskTypeExtDesc(int diskType, int diskIndex)
        {
            string strDiskTypeExt = string.Empty;

            // Each known type looks up the resource key "DiskTypeExt" followed by its numeric
            // value. Unknown values leave the text empty.
            switch (diskType)
            {
                case (int)DiskTypeExt.UnKnown:
                    strDiskTypeExt = ResourceHelper.FindKey("DiskTypeExt" + (int)DiskTypeExt.UnKnown);
                    break;
                case (int)DiskTypeExt.LocDisk:
                    strDiskTypeExt = ResourceHelper.FindKey("DiskTypeExt" + (int)DiskTypeExt.LocDisk);
                    break;
                case (int)DiskTypeExt.NetDisk:
                    strDiskTypeExt = ResourceHelper.FindKey("DiskTypeExt" + (int)DiskTypeExt.NetDisk);
                    break;
                case (int)DiskTypeExt.USBDisk:
                    strDiskTypeExt = ResourceHelper.FindKey("DiskTypeExt" + (int)DiskTypeExt.USBDisk);
                    break;
            }

            // The index is appended only for a known, non-UnKnown type with a found text and an
            // index above 0. Index 0 stays plain, and index 2 on a type with text "T" gives "T 2".
            if (diskIndex > 0 && diskType != (int)DiskTypeExt.UnKnown && !string.IsNullOrEmpty(strDiskTypeExt))
            {
                strDiskTypeExt = $"{strDiskTypeExt} {diskIndex}";
            }

            return strDiskTypeExt;
        }

        /// <summary>
        /// 获取磁盘状态
        /// </summary>
        /// <param name="diskStatus"></param>
        /// <returns></returns>
        private string GetDiskStatusTypeDesc(int diskStatus)
        {
            // State codes outside the listed enum values return an empty string, so the column
            // shows nothing.
            string strDiskStatus = string.Empty;

            switch (diskStatus)
            {
                case (int)DiskStatusType.UnKnown:
                    strDiskStatus = ResourceHelper.FindKey("DiskStatusType" + (int)DiskStatusType.UnKnown);
                    break;
                case (int)DiskStatusType.Valid:
                    strDiskStatus = ResourceHelper.FindKey("DiskStatusType" + (int)DiskStatusType.Valid);
                    break;
                case (int)DiskStatusType.NeedFormat:
                    strDiskStatus = ResourceHelper.FindKey("DiskStatusType" + (int)DiskStatusType.NeedFormat);
                    break;
                case (int)DiskStatusType.NoAvailed:
                    strDiskStatus = ResourceHelper.FindKey("DiskStatusType" + (int)DiskStatusType.NoAvailed);
                    break;
                case (int)DiskStatusType.NoSpace:
                    strDiskStatus = ResourceHelper.FindKey("DiskStatusType" + (int)DiskStatusType.NoSpace);
                    break;
                case (int)DiskStatusType.NoExist:
                    strDiskStatus = ResourceHelper.FindKey("DiskStatusType" + (int)DiskStatusType.NoExist);
                    break;
            }

            return strDiskStatus;
        }

        /// <summary>
        /// 获取磁盘文件系统类型
        /// </summary>
        /// <param name="fileSysType"></param>
        /// <returns></returns>
        private string GetDiskFileSysTypeDesc(int fileSysType)
        {
            // Same lookup scheme with the prefix "DiskFileSysType". Values not in the chain return
            // an empty string.
            string strFileSysType = string.Empty;

            if (fileSysType == (int)DiskFileSysType.UnKnown)
            {
                strFileSysType = ResourceHelper.FindKey("DiskFileSysType" + (int)DiskFileSysType.UnKnown);
            }
            else if (fileSysType == (int)DiskFileSysType.Fat12)
            {
                strFileSysType = ResourceHelper.FindKey("DiskFileSysType" + (int)DiskFileSysType.Fat12);
            }
            else if (fileSysType == (int)DiskFileSysType.Fat16)
            {
                strFileSysType = ResourceHelper.FindKey("DiskFileSysType" + (int)DiskFileSysType.Fat16);
            }
            else if (fileSysType == (int)DiskFileSysType.Fat32)
            {
                strFileSysType = ResourceHelper.FindKey("DiskFileSysType" + (int)DiskFileSysType.Fat32);
            }
            else if (fileSysType == (int)DiskFileSysType.Reserved)
            {
                strFileSysType = ResourceHelper.FindKey("DiskFileSysType" + (int)DiskFileSysType.Reserved);
            }

            return strFileSysType;
        }

        /// <summary>
        /// 是否授权
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private bool ShowAuthStatus(int state)
        {
            // Returns true only for the Disable, Valid and WaitAuth values. Anything else,
            // including the -1 fallback unless the enum defines it, hides the row.
            return state is (int)AiAuthStateType.Disable or (int)AiAuthStateType.Valid or (int)AiAuthStateType.WaitAuth;
        }

        /// <summary>
        /// 授权状态
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private string GetAuthStatus(int state)
        {
            // Maps the same three values to failed, success and waiting texts. Other values give
            // an empty string, which matches ShowAuthStatus hiding the row.
            string strAuthState = string.Empty;

            if (state == (int)AiAuthStateType.Disable)
            {
                strAuthState = ResourceHelper.FindKey("AISetAuthFailed");
            }
            else if (state == (int)AiAuthStateType.Valid)
            {
                strAuthState = ResourceHelper.FindKey("AISetAuthSuc");
            }
            else if (state == (int)AiAuthStateType.WaitAuth)
            {
                strAuthState = ResourceHelper.FindKey("AISetWaitForAuth");
            }

            return strAuthState;
        }

        private string GetMatchState(int state)
        {
            string matchState = string.Empty;

            // Three match states map to resource keys AISetModuleMatchState0 to 2. Other values
            // give an empty string.
            if (state == (int)AiModuleMatchState.UnMatch)
            {
                matchState = ResourceHelper.FindKey("AISetModuleMatchState0");
            }
            else if (state == (int)AiModuleMatchState.Match)
            {
                matchState = ResourceHelper.FindKey("AISetModuleMatchState1");
            }
            else if (state == (int)AiModuleMatchState.Multi)
            {
                matchState = ResourceHelper.FindKey("AISetModuleMatchState2");
            }

            return matchState;
        }

        /// <summary>
        /// 加载设备状态
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="devStatus"></param>
        private void LoadDevStatus(string devId, DevStatusModel devStatus)
        {
            // Looked up again here because channel count, channel names and enable bits come from
            // the device record, not from the status struct.
            var device = DeviceManager.Instance.GetDevice(devId);

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Everything below changes bound properties or collections, so it runs inside one
                // UI dispatcher call.
                CurrentData.VideoOutputNum = devStatus.VideoTran;
                CurrentData.TerminalVersion = devStatus.DevInfo.Version;

                // A WLAN active value of 1 fills type and address. Otherwise only the invalid text
                // is set, and the old type and address stay.
                if (devStatus.WlanInfo.WLanActive == 1)
                {
                    CurrentData.WirelessStatus = ResourceHelper.FindKey("Valid");
                    CurrentData.WirelessModuleType = VehicleStatusHelper.GetWLanType(devStatus.WlanInfo.WLanType);
                    CurrentData.WirelessAddr = devStatus.WlanInfo.WLanAddr;
                }
                else
                {
                    CurrentData.WirelessStatus = ResourceHelper.FindKey("InValid");
                }

                if (devStatus.WifiInfo.WifiActive == 1)
                {
                    CurrentData.WifiStatus = ResourceHelper.FindKey("Valid");
                    CurrentData.WifiAddr = devStatus.WifiInfo.WifiAddr;
                }
                else
                {
                    CurrentData.WifiStatus = ResourceHelper.FindKey("InValid");
                }

                // Rows must exist before the bit-mask passes below, because those passes only
                // update rows already in RecordDataSource.
                UpdateChannelGrid(devStatus, device);

                //各通道的状态
                InitShowChannels(devStatus.Record, devStatus.Reserve[0], devStatus.Reserve[1], device?.ChannelNum ?? 0);
                // 视频丢失
                InitShowRec(devStatus.VideoLost, device?.ChannelNum ?? 0);

                // Rebuilds the disk grid from the struct. A JSON diskInfo list processed
                // afterwards replaces it.
                UpdateDiskGrid(devStatus);

                // ChNum counts enabled channel rows, not device.ChannelNum.
                CurrentData.ChNum = RecordDataSource.Count;
            });
        }

        /// <summary>
        /// 加载设备基本信息
        /// </summary>
        /// <param name="device"></param>
        private void LoadBaseInfo(DeviceModel device)
        {
            // Called from native callbacks as well as from the UI thread, so every write goes
            // through the dispatcher.
            DispatcherHelper.Run(() =>
            {
                // Type code 1 is split further by DevChnType and DiskType. Codes not listed below
                // leave TerminalType as it was.
                if (1 == device.DevType)
                {
                    CurrentData.TerminalType = device.DevChnType == 1 ? ResourceHelper.FindKey("AlarmDisk") : VehicleStatusHelper.GetDiskType(device.DiskType);
                }
                else if (2 == device.DevType)
                {
                    CurrentData.TerminalType = ResourceHelper.FindKey("GpsDevTypeMobile");
                }
                else if (5 == device.DevType)
                {
                    CurrentData.TerminalType = ResourceHelper.FindKey("GpsDevTypeStandard");
                }
                else if (6 == device.DevType)
                {
                    CurrentData.TerminalType = ResourceHelper.FindKey("GpsDevTypeStandard808");
                }
                else if (device.DevType == 8)
                {
                    CurrentData.TerminalType = ResourceHelper.FindKey("GpsDevTypeTaxi1078");
                }
                else if (7 == device.DevType)
                {
                    CurrentData.TerminalType = ResourceHelper.FindKey("GpsDevTypeStandard1078");
                }
                else if (device.DevType == 10)
                {
                    CurrentData.TerminalType = ResourceHelper.FindKey("GpsDevTypeSpei");
                }
                else if (device.DevType == 11)
                {
                    CurrentData.TerminalType = ResourceHelper.FindKey("GpsDevTypeDataInteract");
                }
                else if (device.DevType == 50)
                {
                    CurrentData.TerminalType = ResourceHelper.FindKey("GpsDevTypeThirdPlat");
                }

                // These fields are copied as they are in the device record and are refreshed on
                // every status callback.
                CurrentData.Imei = device.Imei;
                CurrentData.DevName = device.DevName;
                CurrentData.DevId = device.DevID;
                CurrentData.Company = device.VehicleCompany;
                CurrentData.Brand = device.VehicleBrand;
                CurrentData.Tel = device.szTel;
                CurrentData.VehicleNoType = device.VehicleType;
                CurrentData.DevProperty = device.VehicleUse;
                CurrentData.DriverName = device.OndutyDriver;
                CurrentData.Sim = device.SimCard;
            });
        }

        /// <summary>
        /// 加载通道信息
        /// </summary>
        /// <param name="mDeviceStatus"></param>
        /// <param name="device"></param>
        private void UpdateChannelGrid(DevStatusModel mDeviceStatus, DeviceModel device)
        {
            // Without a device record the existing rows are kept. The bit-mask passes then use a
            // channel count of 0 and change nothing.
            if (device is not null)
            {
                RecordDataSource.Clear();

                var count = device.ChannelNum;
                for (int i = 0; i < count; i++)
                {
                    // Only channels whose enable bit passes get a row, so ChIndex can have gaps.
                    // For example, with channels 0 and 2 enabled the rows carry ChIndex 0 and 2.
                    if (device.ChannelEnable.ChannelEnable(i))
                    {
                        // The configured name is used when the names array is long enough.
                        // Otherwise the name is CH plus the 1-based number, so index 4 with three
                        // names gives "CH5".
                        RecordDataSource.Add(new ChannelRecordModel
                        {
                            ChIndex = i,
                            ChannelName = i < device.Channels.Length ? device.Channels[i] : $"CH{i + 1}",
                            VideoLost = "",
                            VideoRecord = ""
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 加载磁盘信息
        /// </summary>
        /// <param name="deviceStatus"></param>
        private void UpdateDiskGrid(DevStatusModel deviceStatus)
        {
            // Posted again to the UI thread, so it works the same whether or not the caller is
            // already there.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                DisksDataSource.Clear();

                // DiskNum from DevInfo bounds the loop. The DiskInfo array is indexed directly, so
                // it must hold at least that many entries.
                var diskNum = deviceStatus.DevInfo.DiskNum;
                var index = 0;
                for (int i = 0; i < diskNum; i++)
                {
                    // Sizes use the same hundredths scaling as the JSON path: AllVolume 25600
                    // shows as "256.00G".
                    var diskInfo = deviceStatus.DiskInfo[i];
                    // Serial numbers come from one '|'-separated string, and disk i takes field
                    // i+1 through GetHardNum.
                    DisksDataSource.Add(new DiskInfoModel
                    {
                        DiskName = string.Format("{0}", index + 1),
                        TotalSpace = string.Format("{0:n2}G", (diskInfo.AllVolume / 100.00)),
                        AvailableSpace = string.Format("{0:n2}G", (diskInfo.LeftVolume / 100.00)),
                        DiskSerial = GetHardNum(deviceStatus.DevInfo.SerialNumber, i + 1)
                    });
                    index++;

                }

                CurrentData.DiskNum = DisksDataSource.Count;
            });
        }

        /// <summary>
        /// 初始化通道状态
        /// </summary>
        /// <param name="recordState">是否录像,-1为不清楚,高位至地位依次: 1...2</param>
        /// <param name="mirrorState">是否是镜像录像,-1为不清楚,高位至地位依次: 1...2</param>
        /// <param name="subState">是否副码流录像文件,-1为不清楚,高位至地位依次: 1...2</param>
        /// <param name="chnNum">通道数</param>
        private void InitShowChannels(int recordState, int mirrorState, int subState, int chnNum)
        {
            var count = chnNum;
            var record = recordState;
            var mirror = mirrorState;
            var sub = subState;
            // Bit i of each mask belongs to channel i, lowest bit first. For example, recordState
            // 5 (binary 101) gives channel 0 Yes, channel 1 No and channel 2 Yes.
            for (var i = 0; i < count; i++)
            {
                // Looks up the row by ChIndex rather than by position, because disabled channels
                // have no row. Their bits are still shifted away.
                var model = RecordDataSource.FirstOrDefault(c => c.ChIndex == i);
                if (model is not null)
                {
                    // Each mask is tested only on its lowest bit, and the masks are shifted after
                    // every channel.
                    if ((record & 0x1) == 0x1)
                    {
                        model.VideoRecord = ResourceHelper.FindKey("Yes");
                    }
                    else
                    {
                        model.VideoRecord = ResourceHelper.FindKey("No");
                    }

                    if ((mirror & 0x1) == 0x1)
                    {
                        model.MirrorRecord = ResourceHelper.FindKey("Yes");
                    }
                    else
                    {
                        model.MirrorRecord = ResourceHelper.FindKey("No");
                    }

                    if ((sub & 0x1) == 0x1)
                    {
                        model.SubChnRecord = ResourceHelper.FindKey("Yes");
                    }
                    else
                    {
                        model.SubChnRecord = ResourceHelper.FindKey("No");
                    }
                }

                // These are arithmetic shifts on int, so -1 stays -1 and every channel reads as
                // set.
                record >>= 1;
                mirror >>= 1;
                sub >>= 1;
            }
        }

        /// <summary>
        /// 初始化通道录像状态
        /// </summary>
        /// <param name="nVideoLost">视频丢失状态;-1为不清楚,高位至地位依次: 4...1</param>
        /// <param name="chnNum">通道数</param>
        private void InitShowRec(int nVideoLost, int chnNum)
        {
            // Same bit layout as InitShowChannels: bit 0 is channel 0.
            var count = chnNum;
            var videoLost = nVideoLost;
            for (var i = 0; i < count; i++)
            {
                var model = RecordDataSource.FirstOrDefault(c => c.ChIndex == i);
                if (model is not null)
                {
                    // A set bit shows Yes for video lost. For example, nVideoLost 2 marks only
                    // channel 1.
                    if ((videoLost & 0x1) == 0x1)//视频丢失
                    {
                        model.VideoLost = ResourceHelper.FindKey("Yes");
                    }
                    else
                    {
                        model.VideoLost = ResourceHelper.FindKey("No");
                    }
                }


                // The shift runs for every channel index, including channels without a row, so the
                // bits stay aligned with ChIndex.
                videoLost >>= 1;
            }
        }

        /// <summary>
        /// 按位置解出数据,0,1,2...
        /// </summary>
        /// <param name="strSerialNumber"></param>
        /// <param name="nNum"></param>
        /// <returns></returns>
        private string GetHardNum(string strSerialNumber, int nNum)
        {
            // Returns the nNum-th field, 1-based, of a '|'-separated string. For example, "A|B|C"
            // with nNum 2 gives "B", with 3 gives "C", and with 4 gives "". An nNum of 0 or less
            // returns "".
            string strOutput = "";
            string strTemp = strSerialNumber;

            // Each pass cuts off one field. strOutput keeps the last field cut, and strTemp keeps
            // the rest.
            for (int i = 0; i < nNum; i++)
            {
                // Ordinal search, so only the literal '|' character splits fields.
                var nPos = strTemp.IndexOf("|", StringComparison.Ordinal);
                if (nPos == -1)
                {
                    // No separator left: the remainder is the last field and is returned only when
                    // it is the one asked for.
                    if (i == nNum - 1)
                    {
                        strOutput = strTemp;
                        break;
                    }

                    // When more fields are asked for than exist, the rest becomes empty. A later
                    // pass then finds no separator and returns "".
                    strTemp = "";
                    continue;
                }

                // The field before the separator becomes the current output. The text after it is
                // kept for the next pass.
                strOutput = strTemp.Substring(0, nPos);
                strTemp = strTemp.Substring(nPos + 1);
            }

            return strOutput;
        }

        /// <summary>
        /// 当命令完成后，如果全部命令都已完成则取消轮训命令 还原到可使用状态
        /// </summary>
        private void AfterLoadingCheck()
        {
            // The decrement and the IsBusy check run together on the UI thread. The Interlocked
            // call makes the decrement itself atomic.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Once at zero or below, any further decrement keeps IsBusy false.
                Interlocked.Decrement(ref _loadCount);
                if (_loadCount <= 0)
                {
                    IsBusy = false;
                }
            });
        }

        #region Base Override

        /// <summary>
        /// 加载完成后的操作
        /// </summary>
        public override void OnLoaded()
        {
            // Entry point after the view is loaded. Base info and status come first, then the
            // sub-info download.
            OnRefreshDevInfo();
            StartDownDevSubInfo(DevId);
        }

        /// <summary>
        /// Stops both downloads. This runs the same steps as OnClose, so closing and then unloading
        /// calls each stop twice, and the handle checks make the second release do nothing.
        /// </summary>
        public override void OnUnloaded() {
            StopDownDevSubInfo();
            StopDownJsonInfo();
        }

        /// <summary>
        /// 获取设备子信息
        /// </summary>
        /// <param name="devId"></param>
        private void StartDownDevSubInfo(string devId)
        {
            //子设备子信息查询
            if (_devIpcHandle == 0)
            {
                // A one-element list holding the device id converted by ToUtf8DevId. The count and
                // byte size below are taken from it.
                List<GPSDeviceIDNO_S> lstDevIdNo = new List<GPSDeviceIDNO_S> { devId.ToUtf8DevId() };

                CommonHelper.LogDebug("begin down device subinfo");

                // Opens a session and writes its handle into _devIpcHandle by ref. The return
                // value isn't checked, and the following calls use whatever handle was written.
                _networkService.OpenDevDownSubInfoEx(ref _devIpcHandle);
                // Registers OnDownDevSubInfoCbEx with this instance's handle as user data.
                _networkService.RegDevDownCBSubInfoEx(_devIpcHandle, this.GetHandle(), _funDownDevSubInfoCbEx);

                // The byte size is count times the struct size. For one id that is exactly
                // Marshal.SizeOf<GPSDeviceIDNO_S>().
                if (_networkService.SetDevDownSubInfoParamEx(_devIpcHandle, lstDevIdNo.Count, lstDevIdNo.ToArray(), lstDevIdNo.Count * Marshal.SizeOf<GPSDeviceIDNO_S>()) == 0)
                {
                    // A nonzero start result means no callback will arrive. So the load is counted
                    // as finished and the session is closed right away on this thread.
                    if (_networkService.StartDevDownSubInfoEx(_devIpcHandle, 1, 0) != 0)
                    {
                        // Counts the sub-info load as finished so IsBusy isn't left waiting for
                        // it.
                        AfterLoadingCheck();
                        _networkService.CloseDevDowSubInfonEx(_devIpcHandle);
                        _devIpcHandle = 0;
                    }
                }
                else
                {
                    // A failed parameter call goes through the normal stop path, which also counts
                    // the load and releases the handle in the background.
                    StopDownDevSubInfo();
                }
            }
        }

        private void OnDownDevSubInfoCbEx(int nType, IntPtr pData, IntPtr pUsr)
        {
            // Success delivers a GPSDevSubInfo struct and the JSON message delivers
            // length-prefixed JSON. Failure and end both stop the session.
            CommonHelper.Info($"[OnDownDevSubInfoCbEx] nType={nType}");

            //成功
            if (nType == (int)NetClientMsgType_L.NCMT_RETURN_SUCCESS)
            {
                // The struct's device id selects the record. An id unknown to DeviceManager drops
                // the message.
                var entity = pData.IntPtrToStruct<GPSDevSubInfo>();

                // Byte fields are turned into strings by CommonHelper.GetStringFromBytes before
                // they are shown.
                var id = CommonHelper.GetStringFromBytes(entity.szIDNO);

                var device = DeviceManager.Instance.GetDevice(id);

                if (device is null)
                {
                    return;
                }

                // The UI-bound fields are written on the dispatcher. Later JSON data overwrites
                // the same five fields.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    CurrentData.McuVersion = CommonHelper.GetStringFromBytes(entity.szChipFirmwareVersion);
                    CurrentData.TerminalModel = CommonHelper.GetStringFromBytes(entity.szTerminalModel);
                    CurrentData.RomVersion = CommonHelper.GetStringFromBytes(entity.szRomVersion);
                    CurrentData.CommunicationModuleVersion = CommonHelper.GetStringFromBytes(entity.szComunicationModule);
                    CurrentData.AndroidVersion = CommonHelper.GetStringFromBytes(entity.szAndroidApkVersion);
                    CommonHelper.Info($"mcu version({CurrentData.McuVersion}),terminal model({CurrentData.TerminalModel}),rom version({CurrentData.RomVersion})," +
                        $"communication module version({CurrentData.CommunicationModuleVersion}),android apk version({CurrentData.AndroidVersion})");
                });
            }
            else if ((int)NetClientMsgType_L.NCMT_RETURN_DOWN_END_ALLDIEVICE_JSON == nType)
            {
                // Layout: a 4-byte int length at the start of pData, followed by the UTF-8 JSON. A
                // length of 0 or less is only logged.
                int jsonLen = Marshal.ReadInt32(pData);

                CommonHelper.LogDebug($"dev subinfo json data len: {jsonLen}");

                if (jsonLen > 0)
                {
                    // Skips the length prefix, so a length of 300 copies bytes 4 to 303.
                    var jPrtStartPoint = IntPtr.Add(pData, 4);
                    byte[] bytes = new byte[jsonLen];
                    Marshal.Copy(jPrtStartPoint, bytes, 0, jsonLen);
                    string jsonData = CommonHelper.GetStringFromBytes(bytes, Encoding.UTF8);

                    if (string.IsNullOrEmpty(jsonData))
                    {
                        return;
                    }

                    CommonHelper.Info($" dev subinfo json data received from server:{jsonData}");

                    try
                    {
                        // Uses CurrentData.DevId, which LoadBaseInfo fills. If base info hasn't
                        // been applied yet, the lookup fails and this JSON is dropped.
                        var device = DeviceManager.Instance.GetDevice(CurrentData.DevId);
                        if (device is null)
                        {
                            return;
                        }

                        // IMEI from the device list is shown first and may be replaced below by
                        // the JSON value.
                        DispatcherHelper.Run(() =>
                        {
                            CurrentData.Imei = device.Imei;
                        });
                        var json = JsonConvert.DeserializeObject<JObject>(jsonData);
                        // The JSON may list several devices. Only the entry whose devIDNO equals
                        // CurrentData.DevId is used.
                        var devInfos = json.GetToken<JArray>(".devInfos");

                        // No matching entry leaves the values from the struct-based success branch
                        // in place.
                        var devInfo = devInfos?.ToList().FirstOrDefault(d => d.GetToken<string>("$.devIDNO") == CurrentData.DevId);
                        if (devInfo is null)
                        {
                            return;
                        }

                        //提取要显示的json数据
                        var imei = devInfo.GetToken<string>("$.mdvrInfo.imei");
                        // Read outside the dispatcher call so the same value is shown and logged.
                        var positionModuleVer = devInfo.GetToken<string>("$.mdvrInfo.positionModuleVer");

                        DispatcherHelper.Run(() =>
                        {
                            CurrentData.McuVersion = devInfo.GetToken<string>("$.mdvrInfo.chipFirmwareVer");
                            CurrentData.TerminalModel = devInfo.GetToken<string>("$.mdvrInfo.terminalModel");
                            CurrentData.RomVersion = devInfo.GetToken<string>("$.mdvrInfo.romVer");
                            CurrentData.CommunicationModuleVersion = devInfo.GetToken<string>("$.mdvrInfo.commModule");
                            CurrentData.AndroidVersion = devInfo.GetToken<string>("$.mdvrInfo.apkVer");

                            // Each row is shown only when its key exists, independent of the value
                            // itself.
                            ShowHardwareVersion = devInfo.SelectToken("$.mdvrInfo.hardwareModel") is not null;
                            ShowPositionModulVer = devInfo.GetToken<string>("$.mdvrInfo.positionModuleVer") is not null;

                            CurrentData.HardwareVersion = devInfo.GetToken<string>("$.mdvrInfo.hardwareModel");
                            // An empty or missing JSON IMEI falls back to the device list value.
                            CurrentData.Imei = string.IsNullOrEmpty(imei) ? device.Imei : imei;
                            CurrentData.PositionModuleVer = positionModuleVer;
                            CommonHelper.Info($"device id:{CurrentData.DevId ?? ""},hardware version:{CurrentData.HardwareVersion},mcu version({CurrentData.McuVersion}),terminal model({CurrentData.TerminalModel}),rom version({CurrentData.RomVersion}),communication module version({CurrentData.CommunicationModuleVersion}),android apk version({CurrentData.AndroidVersion}),imei:{imei},device list imei:{device.Imei}");
                        });
                    }
                    catch (Exception e)
                    {
                        CommonHelper.Info($"{e.Message},stack trace:{e.StackTrace}");
                    }
                }
            }
            //下载失败
            else if ((int)NetClientMsgType_L.NCMT_RETURN_DOWN_FAILED == nType)
            {
                CommonHelper.Info("down device subinfo failed.");
                // Failure stops the session, which also counts the sub-info load as finished.
                StopDownDevSubInfo();
            }
            //下载完成
            else if ((int)NetClientMsgType_L.NCMT_RETURN_DOWN_END == nType)
            {
                CommonHelper.LogDebug("down device subinfo success.");
                // The end message closes the session the same way as failure. Both paths release
                // the handle on a background task.
                StopDownDevSubInfo();
            }
        }

        /// <summary>
        /// 停止下载子设备信息
        /// </summary>
        private void StopDownDevSubInfo()
        {
            // The count is decremented first so IsBusy updates without waiting for the native
            // release calls.
            AfterLoadingCheck();
            ReleaseDownDevSubInfo();
        }

        /// <summary>
        /// 释放设备子信息获取线程资源
        /// </summary>
        private void ReleaseDownDevSubInfo()
        {
            // Stopping and closing run on a task, so a callback that triggers this doesn't wait on
            // calls to its own session.
            Task.Run(() =>
            {
                if (_devIpcHandle != 0)
                {
                    // Deregisters the callback before stop and close, the same order as the JSON
                    // release.
                    _networkService.RegDevDownCBSubInfoEx(_devIpcHandle, this.GetHandle(), null);
                    _networkService.StopDevDownSubInfoEx(_devIpcHandle);
                    _networkService.CloseDevDowSubInfonEx(_devIpcHandle);
                    // A zero handle lets StartDownDevSubInfo open a new session on the next
                    // refresh.
                    _devIpcHandle = 0;
                }
            });
        }

        #endregion

        #endregion
    }
}
