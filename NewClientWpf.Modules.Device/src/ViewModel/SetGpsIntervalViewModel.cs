/*
 * Backs a dialog that sets how often a device reports its GPS position, either for the single
 * device in DevId or for several devices picked in a device selector. On load, and only when the
 * application version reaches a fixed threshold, it opens a native sub-info download for DevId
 * through INetworkService and registers OnDownDevSubInfoCbEx. That callback fills GpsInterval from
 * the device's current value, which arrives either as a struct or as length-prefixed JSON. An
 * error or completed callback releases the download handle on a background task. Confirm sends the
 * interval and logs it, while save-to-multi sends it to each selected device on a background task
 * and writes the log entries in one batch.
 */
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class SetGpsIntervalViewModel : BaseDialogViewModel
    {
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Native download handle, where 0 means none is open. StartDownDevSubInfo opens one only
        /// when it is 0, and ReleaseDownDevSubInfo sets it back to 0.
        /// </summary>
        private int _devIpcHandle = 0;
        private int _gpsInterval;
        private INetworkService _networkService;
        private IUserLogService _userLogService;
        private AppGlobalData _appGlobalData;
        /// <summary>
        /// Holds the callback delegate handed to native registration, so it stays reachable for the
        /// life of this instance while native code may still call it. It is assigned once, in the
        /// constructor.
        /// </summary>
        private readonly NetApi.FUNDownDevSubInfoCBEx _funDownDevSubInfoCbEx;
        private bool _showSaveMulti;

        public SetGpsIntervalViewModel()
        {
            Title = ResourceHelper.FindKey("MenuSetGpsReportIntervalTitle");
            // This default is shown until a device reports a non-zero interval.
            GpsInterval = 10;
            InitIoc();
            InitCommand();
            _funDownDevSubInfoCbEx = OnDownDevSubInfoCbEx;
            // The same version threshold also decides, in OnSaveToMulti, whether the selector
            // lists only online devices.
            ShowSaveMulti = _appGlobalData.AppVersion >= 8230815;
        }

        public string DevId { get; set; }

        public int GpsInterval
        {
            get { return _gpsInterval; }
            set { Set(() => GpsInterval, ref _gpsInterval, value); }
        }

        public bool ShowSaveMulti
        {
            get { return _showSaveMulti; }
            set { Set(() => ShowSaveMulti, ref _showSaveMulti, value); }
        }

        private void InitIoc()
        {
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            _networkService = CommonServiceLocator.ServiceLocator.Current.GetInstance<INetworkService>();
            _userLogService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IUserLogService>();
            _appGlobalData = CommonServiceLocator.ServiceLocator.Current.GetInstance<AppGlobalData>();
        }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
        }

        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand SaveToMultiCommand { get; private set; }

        public override void OnLoaded()
        {
            // Reading the device's current interval is tied to the save-to-multi flag. Below the
            // version threshold no download starts, so the dialog keeps the default of 10.
            if (ShowSaveMulti)
            {
                StartDownDevSubInfo(DevId);
            }
        }

        private void OnCancel()
        {
            // Every exit path of the dialog, including confirm and save-to-multi, closes it by
            // publishing this event.
            _eventAggregator.GetEvent<CloseSetGpsIntervalWindowEvent>().Publish(String.Empty);
        }

        private void OnConfirm()
        {
            // Without a device id nothing is sent and the dialog just closes.
            if (String.IsNullOrEmpty(DevId))
            {
                OnCancel();
                return;
            }
            SetGpsInterval(DevId, GpsInterval);
            OnCancel();
        }

        private void OnSaveToMulti()
        {
            // Opens the device picker with multiple selection, limited to the three device group
            // types listed. The chosen devices come back through SaveToMultiDevice.
            var param = new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = _appGlobalData.AppVersion < 8230815,
                SpecificDevTypes = new List<int>(){(int)EnumDevGroupTypes.NET_DEV,
                    (int)EnumDevGroupTypes.MDVR, (int)EnumDevGroupTypes.HH_2},
                Callback = SaveToMultiDevice
            };
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(param);
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // The window closes and success is reported before any device is contacted. The sends
            // then run on a thread-pool task, so the tip does not reflect per-device results.
            OnCancel();
            ShowTip(ResourceHelper.FindKey("OperateSuccess"));
            Task.Run(() =>
            {
                var logs = new List<UserLogJsonModel>();
                devices.ForEach(dev =>
                {
                    // Passing false skips the per-call log. Instead, one entry per device is
                    // collected and written in a single WriteLogs call after the loop. GpsInterval
                    // is read at send time.
                    SetGpsInterval(dev.NodeId, GpsInterval, false);
                    var log = new UserLogJsonModel()
                    {
                        SourceType = (int)EnumLogSourceType.LST_PC,
                        MainType = 2,
                        SubType = 6,
                        DevId = dev.NodeId,
                        Param1 = _appGlobalData.LocalAddr,
                        Param2 = _appGlobalData.MacAddr,
                        Param3 = _appGlobalData.PcLoginUsrName,
                        Param4 = "",
                        Remark = string.Format("[{0}]{1} {2}s",
                            dev.NodeName,
                            ResourceHelper.FindKey("MenuSetGpsReportIntervalTitle"),
                            GpsInterval)
                    };
                    logs.Add(log);
                });

                _userLogService.WriteLogs(logs);
            });
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        private void SetGpsInterval(string devId, int gpsInterval, bool single = true)
        {
            // A return of 0 is treated as success. Any other value is ignored and nothing is
            // logged.
            var result = _networkService.SetGpsInterval(devId, true, 0, gpsInterval, 2);
            if (result == 0)
            {
                // Batch sends are logged by SaveToMultiDevice, so only the single-device path
                // writes a log entry here.
                if (single)
                {
                    var device = DeviceManager.Instance.GetDevice(DevId);
                    _userLogService.WriteLog(UserLogDef.USRLOG_MAIN_TYPE_DEVICE_CTRL, UserLogDef.USRLOG_DEV_CTRL_SUB_TYP_SET_GPSINTERVAL, DevId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr, string.Format("[{0}]{1} {2}s", device?.DevName,
                        ResourceHelper.FindKey("MenuSetGpsReportIntervalTitle"), GpsInterval), _appGlobalData.PcLoginUsrName);
                }
            }
        }

        #region Subinfo

        private void StartDownDevSubInfo(string devId)
        {
            // Prevents opening a second handle while one is already open.
            if (_devIpcHandle == 0)
            {
                var param = new List<GPSDeviceIDNO_S>()
                {
                    devId.ToUtf8DevId()
                };
                CommonHelper.LogDebug("[Set Gps Interval] begin down device subinfo");
                // The calls must run in this order: open fills the handle, the callback is
                // registered against it, the parameters are set (one device id, byte size = count
                // × marshalled struct size), and then the download starts.
                _networkService.OpenDevDownSubInfoEx(ref _devIpcHandle);
                _networkService.RegDevDownCBSubInfoEx(_devIpcHandle, this.GetHandle(), _funDownDevSubInfoCbEx);
                // If the parameters are accepted but start fails, the handle is closed and reset
                // so a later call can try again.
                if (_networkService.SetDevDownSubInfoParamEx(_devIpcHandle, param.Count,
                        param.ToArray(), param.Count * Marshal.SizeOf<GPSDeviceIDNO_S>()) == 0 &&
                    _networkService.StartDevDownSubInfoEx(_devIpcHandle, (int)EnumDevGroupTypes.MDVR, 0) != 0)
                {
                    _networkService.CloseDevDowSubInfonEx(_devIpcHandle);
                    _devIpcHandle = 0;
                }
            }
        }

        private void OnDownDevSubInfoCbEx(int nType, IntPtr pData, IntPtr pUsr)
        {
            // Struct form: the device id bytes are converted to a string and looked up. Unknown
            // devices and an interval of 0 are ignored, so the default or earlier value stays.
            if (nType == (int)SUBINFO_CB_TYPE.TYPE_SINGLEDEVINFO_CB)
            {
                var devInfo = pData.IntPtrToStruct<GPSDevSubInfo>();
                var devId = CommonHelper.GetStringFromBytes(devInfo.szIDNO);
                var device = DeviceManager.Instance.GetDevice(devId);
                if (device == null || devInfo.gpsInterval == 0)
                {
                    return;
                }

                // GpsInterval raises change notification for the view, so the assignment is posted
                // to the UI thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    GpsInterval = devInfo.gpsInterval;
                    CommonHelper.LogDebug($"[{device.DevName}] Gps Interval:{devInfo.gpsInterval}");
                });

            }
            else if ((int)SUBINFO_CB_TYPE.TYPE_DEVINFOSBJSONANDSUBJSON_CB == nType)
            {
                // JSON form: the buffer starts with a 4-byte length followed by that many UTF-8
                // bytes. For example, a length of 120 means bytes 4 through 123 hold the JSON
                // text.
                var jsonLen = Marshal.ReadInt32(pData);
                CommonHelper.LogDebug($"[Set Gps Interval] dev subinfo json data len: {jsonLen}");

                if (jsonLen > 0)
                {
                    var newIntPtr = IntPtr.Add(pData, sizeof(int));
                    var buffer = new byte[jsonLen];
                    Marshal.Copy(newIntPtr, buffer, 0, jsonLen);
                    var devInfoJsonStr = CommonHelper.GetStringFromBytes(buffer, Encoding.UTF8);
                    if (string.IsNullOrEmpty(devInfoJsonStr)) return;
                    CommonHelper.Info("[Set Gps Interval] dev subinfo json data received from server:" + devInfoJsonStr);
                    try
                    {
                        var jObject = JsonConvert.DeserializeObject<JObject>(devInfoJsonStr);
                        // Picks the entry in devInfos whose devIDNO equals DevId. Any exception
                        // from parsing or lookup is caught below and only logged, which leaves
                        // GpsInterval unchanged.
                        var dataArr =
                            jObject.GetToken<JArray>(".devInfos")?.ToList().First(d => d.GetToken<string>("$.devIDNO") == DevId);
                        if (dataArr == null) return;
                        var gpsInterval = dataArr.GetToken<int>("$.mdvrInfo.gpsInterval");
                        if (gpsInterval == 0) return;

                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            GpsInterval = gpsInterval;
                        });
                    }
                    catch (Exception ex)
                    {
                        CommonHelper.Info(ex.Message + ",stack trace:" + ex.StackTrace);
                    }
                }
            }
            else if ((int)SUBINFO_CB_TYPE.TYPE_ERROR == nType)
            {
                // Both error and completion end the download the same way, freeing the handle for
                // a later start.
                StopDownDevSubInfo();
            }
            else if ((int)SUBINFO_CB_TYPE.TYPE_COMPLETED == nType)
            {
                StopDownDevSubInfo();
            }
        }

        private void StopDownDevSubInfo()
        {
            ReleaseDownDevSubInfo();
        }

        private void ReleaseDownDevSubInfo()
        {
            // Release runs on a background task, so the handle may still be non-zero briefly after
            // StopDownDevSubInfo returns.
            Task.Run(() =>
            {
                if (_devIpcHandle != 0)
                {
                    // The callback is unregistered before stop and close, so no further
                    // notifications reach this instance. Resetting the handle afterward lets
                    // StartDownDevSubInfo open a new one.
                    _networkService.RegDevDownCBSubInfoEx(_devIpcHandle, this.GetHandle(), null);
                    _networkService.StopDevDownSubInfoEx(_devIpcHandle);
                    _networkService.CloseDevDowSubInfonEx(_devIpcHandle);
                    _devIpcHandle = 0;
                }
            });
        }

        #endregion
    }
}
