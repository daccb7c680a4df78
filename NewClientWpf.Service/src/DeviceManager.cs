/*
 * Keeps the client's in-memory view of devices, device groups, online flags, latest vehicle
 * states, tire-pressure reports and recent alarms, and fills it from native network-library
 * sessions and JSON pushes. Initialize must run first on the single lazily created instance: it
 * subscribes to aggregator events and stores the native callback delegates. Loading is a chain:
 * StartDownDevices or StartDownJsonDevices fills the device and group dictionaries; their
 * end-of-data branch calls StartDownGps, then optionally fetches recent alarms, raises
 * LoadVechilesCompletedEvent and calls StartVehiRun. Real-time data arrives through the native
 * running callback or the JSON subscription; both paths merge states through UpdateVehicleStatus
 * and announce the device through Prism events. The remaining public methods turn states into icon
 * codes and build UpdateVehicleJsonParam objects for the JavaScript side.
 */
using log4net;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NetworkCommonLib.Models;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using VehicleStateFlags = NewClientWpf.Model.VehicleState;

namespace NewClientWpf.Service
{
    /// <summary>
    /// A singleton whose fields are touched by native callback threads, aggregator handlers and UI
    /// code. Two static locks guard the device and status collections, but only at the places that
    /// take them; several readers below access the dictionaries without a lock.
    /// </summary>
    public class DeviceManager
    {
        /// <summary>
        /// Used only by Instance, so that two threads racing on first access create a single
        /// DeviceManager.
        /// </summary>
        private static readonly object LockHelper = new object();

        /// <summary>
        /// Taken around writes to _devDict, _allDevs, _devGroupDict and _devOnlineStateDict, and
        /// around the copy made by DeviceGroups.
        /// </summary>
        private static readonly object DevLocker = new object();
        /// <summary>
        /// Taken around merges into _devStatusDict and around the rebuilds of the _allVehicleStatus
        /// snapshot.
        /// </summary>
        private static readonly object DevStatusLocker = new object();
        /// <summary>
        /// Read at the end of device loading: when true, the recent-alarm websocket request runs
        /// before LoadVechilesCompletedEvent is raised; when false, the event is raised at once.
        /// </summary>
        public static bool WebsocketHasLogin = false;
        /// <summary>
        /// Keyed by DevID and kept in step with _allDevs: the add paths below add to both only when
        /// the key is absent, so an id that is already present keeps its first DeviceModel object.
        /// </summary>
        private readonly Dictionary<string, DeviceModel> _devDict = new Dictionary<string, DeviceModel>();
        private readonly List<DeviceModel> _allDevs = new List<DeviceModel>();
        /// <summary>
        /// Last known online flag per device id, overwritten by AddDeviceStatus and by each batch
        /// in OnVehiStatusCb.
        /// </summary>
        private readonly Dictionary<string, bool> _devOnlineStateDict = new Dictionary<string, bool>();
        /// <summary>
        /// Latest tire-pressure report per device id; a report for a known id is merged into the
        /// stored object rather than replacing it.
        /// </summary>
        private readonly Dictionary<string, ReportDevTpmsInfoModel> _devTpmsDict = new Dictionary<string, ReportDevTpmsInfoModel>();
        /// <summary>
        /// Latest VehicleStateModel per device id. UpdateVehicleStatus stores the first state by
        /// reference and later copies a newer state into that same object.
        /// </summary>
        private readonly Dictionary<string, VehicleStateModel> _devStatusDict = new Dictionary<string, VehicleStateModel>();
        private readonly Dictionary<int, DeviceGroupModel> _devGroupDict = new Dictionary<int, DeviceGroupModel>();
        /// <summary>
        /// Snapshot of the _devStatusDict values, rebuilt only when a GPS download or JSON
        /// device-list download ends. It holds the same objects as the dictionary, so later merges
        /// show through, but a device first seen after the rebuild is absent until the next one.
        /// </summary>
        private readonly List<VehicleStateModel> _allVehicleStatus = new List<VehicleStateModel>();
        /// <summary>
        /// Online and peripheral-protocol records per device id. They override the downloaded
        /// values for JT devices while the device list arrives and are cleared when the list ends.
        /// </summary>
        private readonly Dictionary<string, DevOnOrOfflineModel> _devOnOrOfflineModelsCache = new Dictionary<string, DevOnOrOfflineModel>();
        /// <summary>
        /// Latest alarm token per device id, filled by GetDeviceRecentlyAlarms; it is not cleared
        /// in this class.
        /// </summary>
        private readonly Dictionary<string, JToken> _devLatestAlarmInfo = new Dictionary<string, JToken>();
        /// <summary>
        /// Devices from the binary list whose name came back empty. They wait here until a type 4
        /// relation record fills them in and moves them into the dictionaries.
        /// </summary>
        private List<DeviceModel> lsDevV6 = new List<DeviceModel>();

        /// <summary>
        /// Starts at 1 so that the first LoadingVechilesEvent reports 1. It is only ever
        /// incremented, so a second download continues counting from where the first stopped.
        /// </summary>
        private int _downloadedCount = 1;

        /// <summary>
        /// Native session handles; zero means no session is open. The Start methods test for zero
        /// before opening, and most Release methods set the handle back to zero on the UI
        /// dispatcher.
        /// </summary>
        private int _lDevHandle;
        private int _jsonDownHandle;
        private int _jsonDownGpsHandle;
        private int _jsonHandle;
        private int _tboxJsonHandle;
        private int _lVehiRun;
        private int _lVehiStatus;
        private int _devStatusHandle;
        /// <summary>
        /// Set from each JSON device-list data chunk to whether any device in that chunk carried
        /// LastStatus. Because each chunk overwrites it, the end-of-list branch sees the value of
        /// the last chunk only.
        /// </summary>
        private bool _existLastStatus;

        private INetworkService _networkService;

        private IEventAggregator _eventAggregator;

        private ILog _loggerFacade;
        private IJt808NetService _jt808NetService;
        private static DeviceManager _instance;
        /// <summary>
        /// Number of device ids sent to the status download. OnDownStatusCb decrements it per
        /// record and ignores records once it reaches zero.
        /// </summary>
        private int _vehiStatusCount;

        /// <summary>
        /// Success and failure callbacks of the current device-list download; both download paths
        /// share them through RegisterCallBack.
        /// </summary>
        private Action _failedCallBack;
        private Action _successCallBack;
        /// <summary>
        /// Callbacks of the binary status download started by StartDownStatus.
        /// </summary>
        private Action _vehicleStateCallback;
        private Action _vehicleStateFailedCallback;
        /// <summary>
        /// Callbacks of the JSON latest-GPS download started by StartDownDevGpsJson.
        /// </summary>
        private Action _getGpsSucCallback;
        private Action _getGpsFailedCallback;

        // Device On-line status call back
        private static NetApi.FUNVehiStatusCB _funcFunVehiStatusCb;

        // Device list download call back.
        private static NetApi.FUNDownDevCBEx _funcFunDownDevCbEx;

        // Device real time GPS call back.
        private static NetApi.FUNVehiRunningCB_L _funcVehiRunningCb;

        //Vehicle state by update from GPRS
        private static NetApi.FUNStateExDataCB _funStateExDataCb;

        // Device state(gps,video lost,disk error..) download call back.
        private static NetApi.FUNDownStatusCB _funDownStatusCb;

        // 离线设备信息
        private static NetApi.FUNDownJsonCB _funDownJsonCb;

        // Device state(gps,video lost,disk error..) download call back.
        private static NetApi.FUNDownJsonCB _gpsFunDownJsonCb;

        // Device state(gps,video lost,disk error..) download call back.
        private static NetApi.FUNJsonCB _funJsonCb;

        // Device state(gps,video lost,disk error..) download call back.
        private static NetApi.FUNJsonCB _tboxFunJsonCb;

        /// <summary>
        /// Private so that instances come only from Instance; the two configuration flags are read
        /// once here and are public settable properties afterwards.
        /// </summary>
        private DeviceManager()
        {
            // True unless the NotRefreshOnline setting is exactly "1", so a missing setting leaves
            // refreshing on.
            RefreshVehicleOnlineAndAlarm = ConfigHelper.GetAppConfig(ConfigHelper.NotRefreshOnline) != "1";
            // True only when the DownRecToGrec setting is exactly "1"; any other or missing value
            // gives false.
            DownRecToGrec = ConfigHelper.GetAppConfig(ConfigHelper.DownRecToGrec) == "1";
        }

        public static bool CanDrapChannel { get; set; }

        public static bool IsMoudeDown { get; set; }
        /// <summary>
        /// Double-checked creation: the outer test skips the lock once the instance exists, and the
        /// ?? inside the lock lets a thread that waited on the lock return the instance the first
        /// thread created.
        /// </summary>
        public static DeviceManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (LockHelper)
                    {
                        return _instance ?? (_instance = new DeviceManager());
                    }
                }

                return _instance;
            }
        }

        public static bool RefreshVehicleOnlineAndAlarm { get; set; }

        public static bool DownRecToGrec { get; set; }

        /// <summary>
        /// Returns the live list without copying or locking, so the caller sees later additions and
        /// removals.
        /// </summary>
        public List<DeviceModel> Devices
        {
            get { return _allDevs; }
        }

        /// <summary>
        /// Returns a new list copied under DevLocker, so the caller can enumerate it while groups
        /// change.
        /// </summary>
        public List<DeviceGroupModel> DeviceGroups
        {
            get
            {
                lock (DevLocker)
                {
                    return _devGroupDict.Values.ToList();
                }
            }
        }

        /// <summary>
        /// Returns the live snapshot list; the lock covers only the reading of the reference, not
        /// the caller's later enumeration.
        /// </summary>
        public List<VehicleStateModel> VehicleState
        {
            get
            {
                lock (DevStatusLocker)
                {
                    return _allVehicleStatus;
                }
            }
        }

        public event EventHandler<LoadVechilesCompletedEventArgs> LoadVechilesCompletedEvent;

        public event EventHandler<LoadingVechilesEventArgs> LoadingVechilesEvent;

        public event EventHandler<GpsSourceChangedEventArgs> GpsSourceChangedEvent;

        public event EventHandler<GpsSourceChangedEventArgs> LoadThirdPartyDevAlarmsEvent;

        /// <summary>
        /// Must run before any Start or Subscribe method, because they use the network service, the
        /// aggregator and the delegates stored by InitCallbackDelegates. The logger is resolved
        /// from the service locator rather than passed in.
        /// </summary>
        public void Initialize(INetworkService devDataService, IEventAggregator eventAggregator, IJt808NetService jt808NetService, IAppSettingService appSettingService)
        {
            _networkService = devDataService;
            _eventAggregator = eventAggregator;
            _jt808NetService = jt808NetService;
            _loggerFacade = ServiceLocator.Current.GetInstance<ILog>();

            Subscribe();

            InitCallbackDelegates();
        }

        /// <summary>
        /// TBOX设备离线时会将上次的GPS位置、报警信息，以报警的时间为准取“历史报警”的最新记录上传到服务器。
        /// 一开始分析了客户端分析了该问题，如果客户端进行处理降低GPS信息（切换到JSON接口获取GPS）的实时性。
        /// </summary>
        public Dictionary<string, JToken> GetIvmsDevLatestAlarmInfo()
        {
            // Returns the live dictionary, which is empty until a recent-alarm request has
            // completed.
            return _devLatestAlarmInfo;
        }

        /// <summary>
        /// Stop the data request to data server,include device list update.device state update and real time
        /// vehicle GPS update set all data list to NULL.
        /// </summary>
        public void StopMonitor()
        {
            // Each release is queued to the UI dispatcher, so the handles may still be non-zero
            // when this method returns. The JSON subscriptions are released separately, on
            // ClosingShellEvent.
            ReleaseDownDevices();
            ReleaseVehiStatus();
            ReleaseDevStatus();
        }

        /// <summary>
        /// Add a new device to the device list.
        /// </summary>
        /// <param name="device"></param>
        public void AddDevice(DeviceModel device)
        {
            // A device whose id is already present is ignored; the stored object is kept and the
            // new one is dropped.
            lock (DevLocker)
            {
                if (!_devDict.ContainsKey(device.DevID))
                {
                    _devDict.Add(device.DevID, device);
                    _allDevs.Add(device);
                }
            }
        }

        /// <summary>
        /// It is used to delete device.
        /// </summary>
        public void DeleteDevice(string devId)
        {
            // An unknown id does nothing; a known one is removed from both the list and the
            // dictionary under the same lock so they stay in step.
            lock (DevLocker)
            {
                DeviceModel model;
                if (_devDict.TryGetValue(devId, out model))
                {
                    _allDevs.Remove(model);
                    _devDict.Remove(devId);
                }
            }
        }

        /// <summary>
        /// Add a new device group to the devie group list
        /// </summary>
        /// <param name="group"></param>
        public void AddGroup(DeviceGroupModel group)
        {
            lock (DevLocker)
            {
                // For an existing id the new values are copied into the stored group, so
                // references already held to that object see the change; the passed object itself
                // is not stored.
                if (_devGroupDict.ContainsKey(group.nID))
                {
                    _devGroupDict[group.nID].MemberClone(group);
                    return;
                }

                _devGroupDict.Add(group.nID, group);
            }
        }

        /// <summary>
        /// Delete the device group from device group list.
        /// </summary>
        /// <param name="group"></param>
        public void DeleteGroup(DeviceGroupNode group)
        {
            lock (DevLocker)
            {
                // Removes by the node's Id; an id that is not present does nothing.
                if (_devGroupDict.ContainsKey(group.Id))
                {
                    _devGroupDict.Remove(group.Id);
                }
            }
        }

        /// <summary>
        ///  Update new status to device status list.
        /// </summary>
        public void UpdateVehicleStatus(VehicleStateModel state)
        {
            // Ignores null states and states for devices that are not in the device dictionary, so
            // no status exists for an unknown device.
            if (state == null)
            {
                return;
            }

            var device = GetDevice(state.DevId);
            if (device == null)
            {
                return;
            }

            VehicleStateModel curState;
            lock (DevStatusLocker)
            {
                VehicleStateModel model;

                //update state information in _devStatusDict
                if (_devStatusDict.TryGetValue(state.DevId, out model))
                {
                    // Only a strictly later GpsTime replaces the stored values. Example: stored
                    // 10:00:05, incoming 10:00:03 or 10:00:05 leaves the stored state unchanged,
                    // while 10:00:06 is copied in. The video flags below are still recomputed from
                    // the stored state either way.
                    if (state.GpsTime>model.GpsTime)
                    {
                        model.MemberClone(state);
                    }
                }
                else
                {
                    // The first state for a device is stored by reference, so the caller's object
                    // becomes the dictionary entry and later merges change it.
                    _devStatusDict.Add(state.DevId, state);
                }
            }

            //check channel video lost flags from state uiStatus.
            if (_devStatusDict.TryGetValue(state.DevId, out curState))
            {
                //update channel status
                if (device.DevChnType == 1 && curState.uiStatus.Length >= 7)
                {
                    // For a device with DevChnType 1 and at least seven status words, the flag is
                    // shifted right by 8, XORed with uiStatus[6] and shifted back left by 8.
                    device.VideoLostFlag >>= 8;
                    device.VideoLostFlag ^= curState.uiStatus[6];
                    device.VideoLostFlag <<= 8;
                }

                // The flag is then cleared and set to the low byte of uiStatus[2]. Example:
                // uiStatus[2] = 0x1234 leaves VideoLostFlag at 0x34.
                device.VideoLostFlag &= 0;
                device.VideoLostFlag ^= curState.uiStatus[2] & (uint)0xFF;
            }
        }

        /// <summary>
        /// Keeps the online state that the tree last showed for the device.
        /// </summary>
        public void AddDeviceStatus(string devId, VehicleOnlineParam state)
        {
            // A null or empty id, or a null state, is ignored; otherwise the flag overwrites any
            // earlier one.
            if (string.IsNullOrEmpty(devId) || state == null)
            {
                return;
            }

            lock (DevLocker)
            {
                _devOnlineStateDict[devId] = state.Online;
            }
        }

        /// <summary>
        /// Get GPS device model from device list using device ID.
        /// </summary>
        /// <param name="devId"></param>
        /// <returns></returns>
        public DeviceModel GetDevice(string devId)
        {
            // Returns null for a null, empty or unknown id. The dictionary is read without
            // DevLocker.
            if (string.IsNullOrEmpty(devId))
            {
                return null;
            }

            return _devDict.ContainsKey(devId) ? _devDict[devId] : null;
        }

        /// <summary>
        /// Get all GPS device list.
        /// </summary>
        /// <returns></returns>
        public List<DeviceModel> GetAllDevice()
        {
            // Returns the same live list as Devices; the lock covers only reading the reference.
            lock (DevLocker)
            {
                return _allDevs;
            }
        }

        /// <summary>
        /// Get device group model from device group list using nGroup.
        /// </summary>
        /// <param name="nGroup"></param>
        /// <returns></returns>
        public DeviceGroupModel GetGroup(int nGroup)
        {
            // Group 0 is the root. It is built anew on every call with a localized name and is
            // never stored in the dictionary, so changes to it are lost.
            if (nGroup == 0)
            {
                return new DeviceGroupModel { nID = 0, Name = "RootDeviceNode".FindKey() };
            }

            return _devGroupDict.ContainsKey(nGroup) ? _devGroupDict[nGroup] : null;
        }

        /// <summary>
        /// Get the vehicle state from vehicle status list using device ID.
        /// </summary>
        /// <param name="devId"></param>
        public VehicleStateModel GetStatus(string devId)
        {
            if (string.IsNullOrEmpty(devId))
            {
                return null;
            }

            return _devStatusDict.ContainsKey(devId)
                ? _devStatusDict[devId]
                : null;
        }

        /// <summary>
        /// Returns null for an empty id or one that has no report yet.
        /// </summary>
        public ReportDevTpmsInfoModel GetDevTpms(string devId)
        {
            if (string.IsNullOrEmpty(devId))
            {
                return null;
            }

            ReportDevTpmsInfoModel result;
            _devTpmsDict.TryGetValue(devId, out result);
            return result;
        }

        /// <summary>
        /// 获取设备状态图标.
        /// </summary>
        /// <param name="online">在线状态</param>
        /// <param name="status">车辆状态</param>
        /// <returns></returns>
        public int GetVehicleStatus(int online, VehicleStateModel status)
        {
            // Reads status.AlarmInfo before GetVehicleStatusIcon checks for null, so a null status
            // throws here instead of yielding the Normal or Offline code.
            return GetVehicleStatusIcon(online, status, status.AlarmInfo);
        }

        /// <summary>
        /// JT devices rank as follows: offline first, then alarm, then VehicleFlag 2, 3 or 4 in
        /// that order. An online device with no alarm and any other flag value keeps the code 0.
        /// </summary>
        public int GetJtVehileStatus(JtVehicleStateModel status, bool isOnline)
        {
            if (status == null)
            {
                return (int)(isOnline ? VehicleStateFlags.VehicleStatus.Normal : VehicleStateFlags.VehicleStatus.Offline);
            }

            int vehicleStatus = 0;
            if (isOnline)
            {
                string plateFormAlarm = string.Empty;
                // The platform alarm text is looked up only while the state is reporting.
                // Otherwise the alarm check below depends on VehicleFlag and the two alarm strings
                // already on the state.
                if (status.IsReporting)
                {
                    plateFormAlarm = DeviceAlarmManager.Instance.GetJtVehicleAlarmInfo(status.DevId);
                }

                // Any of four sources makes it an alarm: VehicleFlag 1, device alarm text,
                // platform alarm text on the state, or the platform alarm just looked up.
                if (status.VehicleFlag == 1 || !string.IsNullOrEmpty(status.DevAlarmInfo) || !string.IsNullOrEmpty(status.DevPlatformAlarmInfo) || !string.IsNullOrEmpty(plateFormAlarm))
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Alarm;
                }
                else if (status.VehicleFlag == 2)
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.InvalidGps;
                }
                else if (status.VehicleFlag == 3)
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Parking;
                }
                else if (status.VehicleFlag == 4)
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Idling;
                }
            }
            else
            {
                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Offline;
            }

            return vehicleStatus;
        }


        /// <summary>
        /// 获取设备状态图标.
        /// </summary>
        /// <param name="online">在线状态</param>
        /// <param name="status">车辆状态</param>
        /// <returns></returns>
        public int GetVehicleStatusIcon(int online, VehicleStateModel status, string alarmInfo)
        {
            // A null status gives Normal when online is 1 and Offline for any other value. An
            // online device with a status ranks alarm text first, then invalid GPS, then the
            // status-word bits.
            if (status == null)
            {
                return online == 1 ? (int)VehicleStateFlags.VehicleStatus.Normal : (int)VehicleStateFlags.VehicleStatus.Offline;
            }

            int vehicleStatus = 0;
            if (online == 1)
            {
                if (!string.IsNullOrEmpty(alarmInfo))
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Alarm;
                }
                else if (CommonHelper.IsValidGps(status))
                {
                    // Bit 13 of uiStatus[0] decides whether the parking and idling tests apply,
                    // and bit 1 chooses between them. Example: 0x2002 gives Parking when nParkTime
                    // exceeds the configured parking time and Normal otherwise; 0x2000 gives
                    // Idling; 0x0002 gives Normal.
                    if ((status.uiStatus[0] >> 13 & 1) == 1)
                    {
                        if ((status.uiStatus[0] >> 1 & 1) > 0)
                        {
                            if (status.nParkTime >AppHelper.Instance.GetParkingTime())
                            {
                                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Parking;
                            }
                            else
                            {
                                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Normal;
                            }
                        }
                        else
                        {
                            vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Idling;
                        }
                    }
                    else
                    {
                        vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Normal;
                    }
                }
                else
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.InvalidGps;
                }
            }
            else
            {
                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Offline;
            }

            return vehicleStatus;
        }

        /// <summary>
        /// 获取TBOX设备状态图标.
        /// </summary>
        /// <param name="online">在线状态</param>
        /// <param name="gpsValid">定位状态</param>
        /// <returns></returns>
        public int GetTboxVehicleStatusIcon(int online, bool gpsValid, string alarmInfo)
        {
            // TBOX devices have no status words, so only online, alarm text and the GPS-valid flag
            // count; the initial Offline value is overwritten in both branches.
            int vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Offline;
            if (online == 1)
            {
                if (!string.IsNullOrEmpty(alarmInfo))
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Alarm;
                }
                else if (gpsValid)
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Normal;
                }
                else
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.InvalidGps;
                }
            }
            else
            {
                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Offline;
            }

            return vehicleStatus;
        }

        /// <summary>
        /// 获取设备状态图标.
        /// </summary>
        public int GetVehicleStatusIcon(GPSVehicleGps_S status, string alarmInfo)
        {
            // This overload has no online input, so it never returns Offline; it applies the same
            // bit tests as the method above to the GPS struct's status words and ParkTime.
            int vehicleStatus = 0;

            if (!string.IsNullOrEmpty(alarmInfo))
            {
                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Alarm;
            }
            else if (CommonHelper.IsValidGps(status))
            {
                if ((status.uiStatus[0] >> 13 & 1) == 1)
                {
                    if ((status.uiStatus[0] >> 1 & 1) > 0)
                    {
                        if (status.ParkTime  > AppHelper.Instance.GetParkingTime())
                        {
                            vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Parking;
                        }
                        else
                        {
                            vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Normal;
                        }
                    }
                    else
                    {
                        vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Idling;
                    }
                }
                else
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Normal;
                }
            }
            else
            {
                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.InvalidGps;
            }

            return vehicleStatus;
        }

        /// <summary>
        /// Get the vehicle display icon used in vehicle tree. 
        /// </summary>
        public int GetTrackVehicleStatusIcon(uint[] uiStatus, string alarmInfo, bool isGpsValid, uint parkingTime)
        {
            // The initial Offline value is overwritten in every branch, so this overload never
            // returns Offline. When there is no alarm and GPS is valid, uiStatus must have at
            // least one element.
            int vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Offline;

            if (!string.IsNullOrEmpty(alarmInfo))
            {
                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Alarm;
            }
            else if (isGpsValid)
            {
                if ((uiStatus[0] >> 13 & 1) == 1)
                {
                    if ((uiStatus[0] >> 1 & 1) > 0)
                    {
                        if (parkingTime > AppHelper.Instance.GetParkingTime())
                        {
                            vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Parking;
                        }
                        else
                        {
                            vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Normal;
                        }
                    }
                    else
                    {
                        vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Idling;
                    }
                }
                else
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Normal;
                }
            }
            else
            {
                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.InvalidGps;
            }

            return vehicleStatus;
        }

        /// <summary>
        /// Get the vehicle display icon used in taxi track vehicle tree. 
        /// </summary>
        public int GetTaxiTrackVehicleStatusIcon(string alarmInfo, bool isStopped, bool isGpsValid, bool accOn,
            uint parkingTime)
        {
            // Follows the same decision tree as the status-word overloads, with isStopped in place
            // of bit 13 and accOn in place of bit 1.
            int vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Offline;

            if (!string.IsNullOrEmpty(alarmInfo))
            {
                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Alarm;
            }
            else if (isGpsValid)
            {
                if (isStopped)
                {
                    if (accOn)
                    {
                        if (parkingTime > AppHelper.Instance.GetParkingTime())
                        {
                            vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Parking;
                        }
                        else
                        {
                            vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Normal;
                        }
                    }
                    else
                    {
                        vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Idling;
                    }
                }
                else
                {
                    vehicleStatus = (int)VehicleStateFlags.VehicleStatus.Normal;
                }
            }
            else
            {
                vehicleStatus = (int)VehicleStateFlags.VehicleStatus.InvalidGps;
            }

            return vehicleStatus;
        }

        /// <summary>
        /// 设置设备离线时离线报警信息缓存
        /// </summary>
        /// <param name="datas"></param>
        public void SetDevOnOrOfflineModelsCache(List<DevOnOrOfflineModel> datas)
        {
            // The old cache is cleared first. When two records share a DevIdNo, the first one
            // wins. A null list just leaves the cache empty.
            _devOnOrOfflineModelsCache.Clear();
            datas?.ForEach(d =>
            {
                if (!_devOnOrOfflineModelsCache.ContainsKey(d.DevIdNo))
                {
                    _devOnOrOfflineModelsCache.Add(d.DevIdNo, d);
                }
            });
        }

        /// <summary>
        /// 更新设备在线状态
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        public List<DeviceModel> UpdateDevOnOfflineStatus(IEnumerable<DevOnOrOfflineModel> datas)
        {
            // Returns only the devices whose IOnline value actually changed. Example: stored 0 and
            // incoming 1 updates the device and returns it; stored 1 and incoming 1, or an unknown
            // id, is skipped.
            var devModels = new List<DeviceModel>();

            if (datas == null)
            {
                return devModels;
            }

            lock (DevLocker)
            {
                datas.ToList().ForEach(d =>
                {
                    if (!_devDict.ContainsKey(d.DevIdNo))
                    {
                        return;
                    }

                    if (_devDict[d.DevIdNo].IOnline == d.Online)
                    {
                        return;
                    }

                    _devDict[d.DevIdNo].IOnline = d.Online;
                    devModels.Add(_devDict[d.DevIdNo]);
                });
            }

            return devModels;
        }

        /// <summary>
        /// 获取轨迹回放的车辆图表.
        /// </summary>
        /// <param name="isStopped">是否停止.</param>
        /// <param name="alarmInfo">报警信息.</param>
        /// <param name="parkingTime">停车时间.</param>
        /// <param name="isAccOn">ACC 状态.</param>
        /// <param name="isGnssValid">定位状态.</param>
        /// <returns>返回车辆条目状态.</returns>
        public int GetTrackVehicleStatusIcon(bool isStopped, string alarmInfo, int parkingTime, bool isAccOn, bool isGnssValid)
        {
            // Starts at Alarm, but every branch below reassigns it, so the start value never
            // reaches the caller. The int parkingTime is compared with the configured parking time
            // exactly as in the other overloads.
            int status = (int)VehicleStateFlags.VehicleStatus.Alarm;

            if (!string.IsNullOrEmpty(alarmInfo))
            {
                status = (int)VehicleStateFlags.VehicleStatus.Alarm;
            }
            else if (isGnssValid)
            {
                if (isStopped)
                {
                    if (isAccOn)
                    {
                        if (parkingTime > AppHelper.Instance.GetParkingTime())
                        {
                            status = (int)VehicleStateFlags.VehicleStatus.Parking;
                        }
                        else
                        {
                            status = (int)VehicleStateFlags.VehicleStatus.Normal;
                        }
                    }
                    else
                    {
                        status = (int)VehicleStateFlags.VehicleStatus.Idling;
                    }
                }
                else
                {
                    status = (int)VehicleStateFlags.VehicleStatus.Normal;
                }
            }
            else
            {
                status = (int)VehicleStateFlags.VehicleStatus.InvalidGps;
            }

            return status;
        }

        /// <summary>
        /// Both device-list paths share these fields, so a later start replaces the callbacks of an
        /// earlier one.
        /// </summary>
        private void RegisterCallBack(Action successCallBack, Action failedCallBack)
        {
            _successCallBack = successCallBack;
            _failedCallBack = failedCallBack;
        }

        /// <summary>
        /// This API called to start download device list from data server.
        /// The device list include device infomation and device group information.
        /// </summary>
        public void StartDownDevices(Action successCallBack, Action failedCallBack)
        {
            // The callbacks are registered even when a download is already open; in that case
            // nothing else happens and the running download invokes the new callbacks.
            RegisterCallBack(successCallBack, failedCallBack);

            if (_lDevHandle == 0)
            {
                CommonHelper.LogDebug("begin down devices");
                _networkService.OpenDevDown(ref _lDevHandle);
                _networkService.DevSetCharEx(_lDevHandle, true);
                _networkService.RegDevDownCbEx(_lDevHandle, this.GetHandle(), _funcFunDownDevCbEx);
                // A start failure closes the session and resets the handle so that a later call
                // can try again; neither callback is invoked on this path.
                if (_networkService.StartDevDownEx(_lDevHandle, 0, 0) != 0)
                {
                    _networkService.CloseDevDownEx(_lDevHandle);
                    _lDevHandle = 0;
                }
            }
        }

        /// <summary>
        /// Device List Raw Data Call back
        /// </summary>
        /// <param name="nType"></param>
        /// <param name="pData"></param>
        /// <param name="pUser"></param>
        private void OnDownDevCb(int nType, IntPtr pData, IntPtr pUser)
        {
            // Native records arrive one at a time. Type 0 is a device, 1 a group, 2 a failure, 3
            // the end of the list and 4 a relation record for a device that was waiting in
            // lsDevV6.
            if (nType == 0)
            {
                lock (DevLocker)
                {

                    // The return for a null conversion happens inside the lock statement, so the
                    // lock is released and the record is dropped without a progress event.
                    var obj = pData.IntPtrToStruct<GPSDevInfo_S>();
                    var dev = DeviceDto.ConvertDto(obj);

                    if (dev == null)
                    {
                        return;
                    }

                    //update online status if is JT device
                    if (dev.DevType.IsJtDev() && _devOnOrOfflineModelsCache.ContainsKey(dev.DevID))
                    {
                        dev.IOnline = _devOnOrOfflineModelsCache[dev.DevID].Online;
                        dev.PeripheralProtocol = _devOnOrOfflineModelsCache[dev.DevID].PeripheralProtocol;
                    }

                    // A named device goes straight into the dictionaries. An unnamed one is held
                    // in lsDevV6 until a type 4 record supplies its details.
                    var bEmptyDevName = string.IsNullOrEmpty(dev.DevName);

                    if (!bEmptyDevName)
                    {
                        if (!_devDict.ContainsKey(dev.DevID))
                        {
                            _devDict.Add(dev.DevID, dev);
                            _allDevs.Add(dev);
                        }
                    }
                    else
                    {
                        lsDevV6.Add(dev);
                    }

                    // The progress event is raised for every converted device, named or not, and
                    // the counter then moves to the next number.
                    LoadingVechilesEvent?.Invoke(this, new LoadingVechilesEventArgs(_downloadedCount, dev.DevID, dev.DevName));
                    _downloadedCount++;
                }
            }
            else if (1 == nType)
            {
                lock (DevLocker)
                {
                    var obj = pData.IntPtrToStruct<GPSDEVGroup_S>();
                    DeviceGroupModel model = DevGroupDto.ConvertDto(obj);

                    // A repeated group id merges the new values into the stored object, the same
                    // rule as AddGroup.
                    if (_devGroupDict.ContainsKey(obj.nID))
                    {
                        _devGroupDict[obj.nID].MemberClone(model);
                        return;
                    }

                    _devGroupDict.Add(obj.nID, model);
                }
            }
            else if (2 == nType)
            {
                // On failure the failed callback runs before the release, and both callbacks are
                // then cleared so that a later end record cannot call success.
                _failedCallBack?.Invoke();
                ReleaseDownDevices();
                _successCallBack = null;
                _failedCallBack = null;
            }
            else if (3 == nType)
            {
                // At the end, the JT override cache is no longer needed and is cleared. The alarm
                // manager is initialized only after the dictionary is complete. The success
                // callback runs before the GPS download starts.
                CommonHelper.LogDebug("end load devices.");
                _devOnOrOfflineModelsCache.Clear();
                ReleaseDownDevices();
                DeviceAlarmManager.Instance.Initialize();
                _successCallBack?.Invoke();
                //Start downloading vehicle GPS history state data.

                StartDownGps(() =>
                {
                    // After the last GPS states load, recent alarms are fetched only when the
                    // websocket is logged in. Either way LoadVechilesCompletedEvent is raised
                    // before StartVehiRun, so the tree is bound before live data changes its
                    // nodes.
                    CommonHelper.LogDebug("init gps data success");
                    if (WebsocketHasLogin)
                    {
                        GetDeviceRecentlyAlarms(() =>
                        {
                            LoadVechilesCompletedEvent?.Invoke(this, new LoadVechilesCompletedEventArgs());
                            //devtree was binded first and then change tree nodes' status.
                            //Start active monitor service to receive real time GPS data.
                            StartVehiRun();
                        });
                    }
                    else
                    {
                        LoadVechilesCompletedEvent?.Invoke(this, new LoadVechilesCompletedEventArgs());
                        //devtree was binded first and then change tree nodes' status.
                        //Start active monitor service to receive real time GPS data.
                        StartVehiRun();
                    }
                }, () => {
                    CommonHelper.LogDebug("failed to load device init gps data");
                });
            }
            else if (4 == nType)
            {
                // The relation's DevName is matched against the DevID of the waiting devices. Only
                // the first match is filled in, and the counter is not incremented for it.
                var obj = pData.IntPtrToStruct<GPSVehiDevRelation_S>();
                var dev = DeviceDto.GPSVehiDevConvertTo(obj);
                foreach (var d in lsDevV6)
                {
                    if (d.DevID == dev.DevName)
                    {
                        // DevID is rewritten from the relation, so the device enters the
                        // dictionaries under the new id. It stays in lsDevV6 as well.
                        d.DevID = dev.DevID;
                        d.DevName = dev.DevName;

                        d.VechileNo = dev.DevName;
                        d.IOnline = dev.IOnline;
                        d.ChannelNum = dev.ChannelNum;
                        d.Channels = dev.Channels;
                        d.SimCard = dev.SimCard;
                        d.FactoryType = dev.FactoryType;
                        d.DiskType = dev.DiskType;
                        d.nJingDu = dev.nJingDu;
                        d.nWeiDu = dev.nWeiDu;
                        d.IoNames = dev.IoNames;
                        d.IoNames = dev.IoNames;
                        d.SimCard = dev.SimCard;
                        d.uDriverID = dev.uDriverID;
                        d.DevType = dev.DevType;
                        d.PlateColor = dev.PlateColor;

                        if (!_devDict.ContainsKey(d.DevID))
                        {
                            _devDict.Add(d.DevID, d);
                            _allDevs.Add(d);

                        }
                        LoadingVechilesEvent?.Invoke(this, new LoadingVechilesEventArgs(_downloadedCount, d.DevID, d.DevName));
                        break;
                    }
                }
            }
        }

        private void ReleaseDownDevices()
        {
            // The handle is reset inside the queued action, so until the dispatcher runs it
            // StartDownDevices still sees a non-zero handle and will not open a new session.
            if (_lDevHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.StopDevDownEx(_lDevHandle);
                    _networkService.CloseDevDownEx(_lDevHandle);
                    _lDevHandle = 0;
                });
            }
        }

        public void StopDownDevices()
        {
            // Acts only while a download is open. It then also empties the device and group
            // collections on the UI thread; the status dictionary and the online-flag dictionary
            // are left as they are.
            if (_lDevHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.StopDevDownEx(_lDevHandle);
                    _networkService.CloseDevDownEx(_lDevHandle);
                    _lDevHandle = 0;
                    _devDict.Clear();
                    _allDevs.Clear();
                    _devGroupDict.Clear();
                });
            }
        }

        /// <summary>
        /// Callbacks are registered first. A non-zero result from the open call ends the method
        /// with no callback; a failed start releases the handle.
        /// </summary>
        public void StartDownJsonDevices(Action successCallBack, Action failedCallBack)
        {
            RegisterCallBack(successCallBack, failedCallBack);
            if (_networkService.NETCLIENT_JsonOpenDown(ref _jsonDownHandle, 2, 86, 87) == 0)// DeviceWithExt/DeviceGroupWithExt
            {
                _networkService.NETCLIENT_JsonRegDownExCB(_jsonDownHandle, this.GetHandle(), _funDownJsonCb);
                if (_networkService.NETCLIENT_JsonStartDown(_jsonDownHandle) != 0)
                {
                    ReleaseDownJsonInfo();
                }
            }
        }

        private void OnDownJsonCb(int nType, IntPtr pData, int nDataLen, IntPtr pUsr)
        {
            // Each data chunk is a complete JSON document. It is decoded, optionally logged, and
            // read with DataContractJsonSerializer. A parse error is logged and leaves models
            // null, so the chunk is skipped.
            if ((int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_DATA == nType)//设备组和设备信息
            {
                string strSource = CommonHelper.GetStringFromBytes(CommonHelper.ReadBytesFromPtr(pData, nDataLen));
                if (UserPrivilegeManager.Instance.EnableLogDevListData)
                {
                    CommonHelper.LogDebug(strSource);
                }
                DeviceObjDataModel models = null;
                string jsonString = strSource;
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
                {
                    var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(DeviceObjDataModel));
                    try
                    {
                        models = (DeviceObjDataModel)deserializer.ReadObject(ms);
                    }
                    catch (Exception ex)
                    {
                        CommonHelper.Info("deserialize device list failed,error message: \r\n" + ex.Message + ",stack trace:\r\n" + ex.StackTrace);
                    }
                }

                // Only a chunk with data and a result of 0 is applied.
                if (models?.data != null && models.result == 0)
                {
                    _existLastStatus = models.data.devices.Exists(d => d.LastStatus.IsNotNull());
                    foreach (var d in models.data.devices)
                    {
                        DeviceModel m = GetDeviceModel(d);

                        // A null model returns from the whole callback, so the rest of this
                        // chunk's devices and all of its groups are skipped.
                        if (m == null)
                        {
                            return;
                        }

                        //update online status if is JT device
                        if (m.DevType.IsJtDev() && _devOnOrOfflineModelsCache.ContainsKey(m.DevID))
                        {
                            m.IOnline = _devOnOrOfflineModelsCache[m.DevID].Online;
                            m.PeripheralProtocol = _devOnOrOfflineModelsCache[m.DevID].PeripheralProtocol;
                        }

                        // A device id already present keeps its stored object, but the new
                        // record's LastStatus below is still merged under that id.
                        if (!_devDict.ContainsKey(m.DevID))
                        {
                            _devDict.Add(m.DevID, m);
                            _allDevs.Add(m);
                        }

                        if (d.LastStatus != null)
                        {
                            // JT devices and TestTboxAmr devices keep their state in
                            // JtVehicleStateManager; every other device merges into _devStatusDict
                            // through UpdateVehicleStatus.
                            if (DeviceExtension.IsJtDev(m) || m.DevType==Convert.ToInt32(DeviceType.EnumDeviceType.TestTboxAmr))
                            {
                                var vehicleState = VehicleStateDto.ConvertToJtState(d);
                                JtVehicleStateManager.Instance.AddOrUpdate(m.DevID, vehicleState);
                            }
                            else
                            {
                                var vehicleState = VehicleStateDto.ConvertDeviceGnssToState(d);
                                UpdateVehicleStatus(vehicleState);
                            }
                        }

                        LoadingVechilesEvent?.Invoke(this, new LoadingVechilesEventArgs(_downloadedCount, m.DevID, m.DevName));

                        _downloadedCount++;
                    }

                    // Groups in a chunk are handled after its devices; an existing group id has
                    // the new values merged into the stored group.
                    foreach (var group in models.data.groups)
                    {
                        var model = GetGroup(group);

                        if (_devGroupDict.ContainsKey(model.nID))
                        {
                            _devGroupDict[model.nID].MemberClone(model);
                        }
                        else
                        {
                            _devGroupDict.Add(model.nID, model);
                        }
                    }
                }
            }
            else if ((int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_FAILED == nType)
            {
                // A failed JSON download falls back to the binary device download with the same
                // callbacks; the failed callback is not invoked here.
                ReleaseDownJsonInfo();
                StartDownDevices(_successCallBack, _failedCallBack);
            }
            else if ((int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_OVER == nType)
            {
                CommonHelper.LogDebug("end load devices.");
                _devOnOrOfflineModelsCache.Clear();
                ReleaseDownJsonInfo();
                DeviceAlarmManager.Instance.Initialize();

                _successCallBack?.Invoke();

                // When the last chunk carried last states, they were already merged while the list
                // was read, so the snapshot is rebuilt here and the separate GPS download is
                // skipped.
                if (_existLastStatus)
                {
                    lock (DevStatusLocker)
                    {
                        // An empty status dictionary leaves the previous snapshot in place instead
                        // of clearing it.
                        if (_devStatusDict.Count > 0)
                        {
                            _allVehicleStatus.Clear();
                            _allVehicleStatus.AddRange(_devStatusDict.Values.ToList());
                        }
                    }

                    DoAfterGetLastGps();
                }
                else
                {
                    //Start downloading vehicle GPS history state data.
                    CommonHelper.LogDebug("StartDownStatus Start*******************");
                    StartDownGps(() =>
                    {
                        CommonHelper.LogDebug("StartDownStatus End*******************");
                        DoAfterGetLastGps();
                    }, () => {
                        CommonHelper.LogDebug("failed to load device init gps data");
                    });
                }
            }
        }

        /// <summary>
        /// Ends the loading chain. Above 5000 devices the recent-alarm request is skipped: 5001
        /// devices go straight to the completion event, while 5000 still fetch alarms first.
        /// </summary>
        private void DoAfterGetLastGps()
        {
            if (WebsocketHasLogin)
            {
                if (_devDict.Count > 5000)
                {
                    LoadVechilesCompletedEvent?.Invoke(this, new LoadVechilesCompletedEventArgs());
                    //Start active monitor service to receive real time GPS data.
                    StartVehiRun();
                    return;
                }

                //Load recent alarms,then sends LoadVechilesCompletedEvent, Start active monitor service to receive real time GPS data.
                GetDeviceRecentlyAlarms(() =>
                {
                    LoadVechilesCompletedEvent?.Invoke(this, new LoadVechilesCompletedEventArgs());
                    //Start active monitor service to receive real time GPS data.
                    StartVehiRun();
                });
            }
            else
            {
                LoadVechilesCompletedEvent?.Invoke(this, new LoadVechilesCompletedEventArgs());
                //Start active monitor service to receive real time GPS data.
                StartVehiRun();
            }
        }

        /// <summary>
        /// The data callback is unregistered before the stop and close, so no further chunks reach
        /// OnDownJsonCb while the session shuts down.
        /// </summary>
        private void ReleaseDownJsonInfo()
        {
            if (_jsonDownHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.NETCLIENT_JsonRegDownCB(_jsonDownHandle, this.GetHandle(), null);
                    _networkService.NETCLIENT_JsonStopDown(_jsonDownHandle);
                    _networkService.NETCLIENT_JsonCloseDown(_jsonDownHandle);
                    _jsonDownHandle = 0;
                });
            }
        }

        /// <summary>
        /// Subscribes every non-JT device by its UTF-8 id struct. The open result is not checked,
        /// and a failed start releases the subscription.
        /// </summary>
        private void SubscribeJsonGps()
        {
            _networkService.NETCLIENT_JsonOpenSubscribe(ref _jsonHandle);
            _networkService.NETCLIENT_JsonRegSubscribeCB(_jsonHandle, this.GetHandle(), _funJsonCb);

            var devIds=_devDict.Values.Where(dev => dev.IsJtDev == false).Select(d => d.DevID).ToList().Select(d => d.ToUtf8DevId()).ToList();
            GPSDeviceIDNO_S[] deviceIds = devIds.ToArray();

            _networkService.NETCLIENT_JsonSetSubscribeDevices(_jsonHandle, deviceIds, deviceIds.Length);
            NetApi.NETCLIENT_JsonUpdateSubscribeDeviceList(_jsonHandle);

            if (_networkService.NETCLIENT_JsonStartSubscribe(_jsonHandle) != 0)
            {
                ReleaseJsonSubscribe();
            }
        }

        /// <summary>
        /// Opens the subscription in mode 6, or in mode 9 when AppVersion is at least 8211103. No
        /// device list is passed here; devices are added or removed later through SubscribeDevsGps
        /// and related methods.
        /// </summary>
        private void SubscribeJsonGpsEx()
        {
            int deviceUpdateMode = 6;
            if (UserHelper.Instance.AppVersion >= 8211103)
            {
                deviceUpdateMode = 9;
            }

            NetApi.NETCLIENT_JsonOpenSubscribeEx(ref _jsonHandle,
                deviceUpdateMode);
            _networkService.NETCLIENT_JsonRegSubscribeCB(_jsonHandle, this.GetHandle(), _funJsonCb);

            if (_networkService.NETCLIENT_JsonStartSubscribe(_jsonHandle) != 0)
            {
                ReleaseJsonSubscribe();
            }
        }


        /// <summary>
        /// Every pushed JSON message enters here. Empty payloads are ignored. Messages for unknown
        /// or JT devices are dropped. Any parse or processing exception is logged so that it does
        /// not propagate into the native caller.
        /// </summary>
        private void OnJsonCb(IntPtr pData, int nJsonLen, IntPtr pUsr)
        {
            if (nJsonLen == 0)
            {
                return;
            }

            string strSource = CommonHelper.GetStringFromBytes(CommonHelper.ReadBytesFromPtr(pData, nJsonLen));

            try
            {
                JObject jObj = JsonConvert.DeserializeObject<JObject>(strSource);
                string type = jObj.GetToken<string>("$.type");
                string devId = jObj.GetToken<string>("$.idno");

                var device = GetDevice(devId);
                if (device.IsNull() || device.IsJtDev)
                {
                    return;
                }

                // When the device already has a stored state, that same object is filled in place,
                // so the values parsed below reach _devStatusDict directly. A new object is used
                // only for a device's first state.
                var vehiState = GetStatus(devId) ?? (new VehicleStateModel());
                // DevChnType is taken from every message of any type before the type is examined.
                device.DevChnType = jObj.GetToken<int>("$.data.state.devChnType");

                if (type == "alarm")
                {
                    if (UserPrivilegeManager.Instance.EnableLogAlarmData)
                    {
                        _loggerFacade.Info("ivms alarm from json:\r\n" + strSource);
                    }

                    string eventType = jObj.GetToken<string>("$.data.event");
                    //only handle platalarms push event or will deserialize position failed occasionally
                    if (eventType != "platalarms")
                    {
                        return;
                    }
                    // The status words of the message are copied into each alarm built below, so
                    // all alarms of one message share them.
                    uint extEnableStatus = jObj.GetToken<uint>("$.data.ivmsStatus.enableStatus");
                    uint status0 = jObj.GetToken<uint>("$.data.ivmsStatus.status0");
                    uint status1 = jObj.GetToken<uint>("$.data.ivmsStatus.status1");
                    uint status2 = jObj.GetToken<uint>("$.data.ivmsStatus.status2");
                    uint status3 = jObj.GetToken<uint>("$.data.ivmsStatus.status3");
                    uint extStatus0 = jObj.GetToken<uint>("$.data.ivmsStatus.extStatus0");
                    uint extStatus1 = jObj.GetToken<uint>("$.data.ivmsStatus.extStatus1");
                    uint extDiskStatus = jObj.GetToken<uint>("$.data.ivmsStatus.extDiskStatus");
                    uint extIOStatus = jObj.GetToken<uint>("$.data.ivmsStatus.ioStatus");
                    // The speed is scaled by 10 and truncated. Example: 56.78 becomes 567.
                    uint speed = (uint)(jObj.GetToken<double>("$.data.speed") * 10);
                    var platData = jObj.GetToken<PlatformAlarmPushModel>("$.data");
                    List<AlarmDetailModel> ivmsAlarms = new List<AlarmDetailModel>();
                    // For each alarm: shielded types are skipped; an unparsable ReportTime drops
                    // the alarm; timing-snapshot alarms go to DoDevSnapshotTask instead of the
                    // list; ACC or position-abnormal types are left out. All kept alarms share the
                    // message's ReportTime and location.
                    platData?.Alarms?.ForEach(alarm =>
                    {
                        if (AlarmShieldHelper.IsAlarmShield(alarm.AlarmType))
                        {
                            return;
                        }
                        DateTime alarmTime;
                        if (DateTime.TryParse(platData.ReportTime, out alarmTime))
                        {
                            if (alarm.AlarmType == (int)AlarmType.MDVR_TIMING_SNAPSHOT)
                            {
                                DoDevSnapshotTask(alarm, platData);
                            }
                            else if (!VehicleStatusHelper.IsAccOrPosAbnormalAlarm(alarm.AlarmType))
                            {
                                AlarmDetailModel m = new AlarmDetailModel
                                {
                                    AlarmGuid = alarm.AlarmGuid,
                                    ExtEnableStatus = extEnableStatus,
                                    ExtDiskStatus = extDiskStatus,
                                    ExtIOStatus = extIOStatus,
                                    ExtStatus0 = extStatus0,
                                    ExtStatus1 = extStatus1,
                                    DevId = platData.DevId,
                                    AlarmTime = alarmTime,
                                    AlarmInfo = (short)alarm.SubType,
                                    AlarmType = (ushort)alarm.AlarmType,
                                    SrcAlarmType = (short)alarm.SrcAlarmType,
                                    Param0 = alarm.Param0,
                                    Param1 = alarm.Param1,
                                    Param2 = alarm.Param2,
                                    Param3 = alarm.MarkerType,
                                    Speed = speed,
                                    Latitude = platData.Location.Latitude,
                                    Longitude = platData.Location.Longitude,
                                    ImgFile = alarm.ImgFile,
                                    Desc = alarm.Desc,
                                    Reserve = alarm.Reserve,
                                    GpsStatus = new[] { status0, status1, status2, status3 }
                                };
                                ivmsAlarms.Add(m);
                            }
                        }
                    });

                    // The aggregator event is published only when at least one alarm survived the
                    // filters.
                    if (ivmsAlarms.Any())
                    {
                        _eventAggregator.GetEvent<DoIvmsAlarmsFromJsonPushEvent>().Publish(ivmsAlarms);
                    }
                }
                else if (type == "gps")
                {
                    if (UserPrivilegeManager.Instance.EnableLogGpsData)
                    {
                        _loggerFacade.Info("gps data from json:\r\n" + strSource);
                    }

                    vehiState.GnssSatelliteCount = jObj.GetToken<int>("$.data.stateEx.nGPSSatelliteCount");
                    vehiState.GnssHdop = jObj.GetToken<double>("$.data.stateEx.GpsHDOP");
                    // HasHodp records whether the key exists, so that a real 0 HDOP can be told
                    // apart from a missing one.
                    vehiState.HasHodp = jObj.SelectToken("$.data.stateEx.GpsHDOP") != null;
                    vehiState.Iccid = jObj.GetToken<string>("$.data.stateEx.ICCID");
                    var extPeripheral = jObj.SelectToken("$.data.stateEx.ExtPeripheral");
                    // When ExtPeripheral is absent, only HasHumidity changes; the Humidity and
                    // ExTemps arrays keep whatever the reused state held before.
                    vehiState.HasHumidity = extPeripheral != null;
                    if (extPeripheral != null)
                    {
                        double humidity1 = jObj.GetToken<double>("$.data.stateEx.ExtPeripheral.Humidity1");
                        double humidity2 = jObj.GetToken<double>("$.data.stateEx.ExtPeripheral.Humidity2");
                        double humidity3 = jObj.GetToken<double>("$.data.stateEx.ExtPeripheral.Humidity3");
                        double temp1 = jObj.GetToken<double>("$.data.stateEx.ExtPeripheral.Temp1");
                        double temp2 = jObj.GetToken<double>("$.data.stateEx.ExtPeripheral.Temp2");
                        double temp3 = jObj.GetToken<double>("$.data.stateEx.ExtPeripheral.Temp3");
                        vehiState.Humidity = new[]
                        {
                            humidity1,
                            humidity2,
                            humidity3
                        };
                        vehiState.ExTemps = new[]
                        {
                            temp1,
                            temp2,
                            temp3
                        };
                    }

                    var extChnRecordState = jObj.SelectToken("$.data.stateEx.ExtChnRecordState");
                    if (extChnRecordState != null)
                    {
                        // Both record-state words are read and turned into descriptions without
                        // the final flag; DoJsonGps later recomputes the mirror text with the flag
                        // set to true.
                        vehiState.MirrorRecordStatus = jObj.GetToken<uint>("$.data.stateEx.ExtChnRecordState.ExtMirrorRecordState");
                        vehiState.MirrorRecordStatusDesc = vehiState.MirrorRecordStatus.Value.GetNoRecordingStatus(device, false);
                        vehiState.SubRecordStatus = jObj.GetToken<uint>("$.data.stateEx.ExtChnRecordState.ExtSubRecordState");
                        vehiState.SubRecordStatusDesc = vehiState.SubRecordStatus.Value.GetNoRecordingStatus(device, false);
                    }

                    string gpsTime = jObj.GetToken<string>("$.data.state.dateTime");

                    // The test is a substring search on the raw text, so the word anywhere in the
                    // message, including inside HwStatusMask, enables these four reads.
                    if (strSource.Contains("HwStatus"))
                    {
                        vehiState.HwStatus = jObj.GetToken<int>("$.data.stateEx.HwStatus");
                        vehiState.HwStatusMask = jObj.GetToken<int>("$.data.stateEx.HwStatusMask");
                        vehiState.SatePosStatus = jObj.GetToken<int>("$.data.stateEx.StatePosStatus");
                        vehiState.GnssAntennaStatus = jObj.GetToken<int>("$.data.stateEx.GnssAntennaStatus");
                    }

                    // HwStatusMask is read again here for every GPS message, whether or not the
                    // block above ran.
                    vehiState.HwStatusMask = jObj.GetToken<int>("$.data.stateEx.HwStatusMask");
                    // G-sensor values are rounded to two decimals, for example 0.4567 becomes
                    // 0.46. A message without the key sets GSensor to null, so an old reading does
                    // not linger.
                    if (strSource.Contains("GSensor"))
                    {
                        vehiState.GSensor = new GSensorModel();
                        vehiState.GSensor.xAccValue = Math.Round(jObj.GetToken<double>("$.data.stateEx.GSensor.xAccValue"), 2);
                        vehiState.GSensor.yAccValue = Math.Round(jObj.GetToken<double>("$.data.stateEx.GSensor.yAccValue"), 2);
                        vehiState.GSensor.zAccValue = Math.Round(jObj.GetToken<double>("$.data.stateEx.GSensor.zAccValue"), 2);
                    }
                    else
                    {
                        vehiState.GSensor = null;
                    }

                    // These helpers take relative token paths under data.stateEx and write OBD,
                    // tire-pressure and battery values into the same state object.
                    VehicleStatusHelper.GetObdStatusFromJson(jObj.SelectToken("data.stateEx.OBDDataEx"), vehiState, device,
                        gpsTime);
                    VehicleStatusHelper.GetSaasTirePressureStatusFromJson(jObj.SelectToken("data.stateEx.SAASExt.TirePressure"), vehiState, device);
                    VehicleStatusHelper.GetSaasBatteryStatusFromJson(jObj.SelectToken("data.stateEx.SAASExt.Battery"), vehiState, device);
                    // The GPS fields under data.state are applied last, after the extra values
                    // above have been set.
                    DoJsonGps(vehiState, devId, jObj.SelectToken("data.state"),device);
                }
                else if (type == "tbox")
                {
                    // TBOX messages can also arrive on the main subscription and are handled the
                    // same way as in OnTboxJsonCb.
                    CommonHelper.LogDebug("TBOX json data: " + strSource);
                    TBoxInfoHelper.DoTBoxInfo(jObj.GetToken<JObject>("$.data"));
                }
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug("OnJsonCb failed,error message:" + e.Message + ",strack trace:" + e.StackTrace);
            }
        }

        private void DoDevSnapshotTask(PlatformAlarmModel alarm, PlatformAlarmPushModel platData)
        {
            // alarm.Desc must be a JSON object with IP, Port, MainType, SubType and Type. A
            // non-JSON Desc throws, and OnJsonCb's handler then drops the remaining alarms of that
            // message.
            var jObject = JsonConvert.DeserializeObject<JObject>(alarm.Desc);
            var ip = jObject.GetToken<string>("IP");
            var mainType = jObject.GetToken<int>("MainType");
            var port = jObject.GetToken<int>("Port");
            var subType = jObject.GetToken<int>("SubType");
            var type = jObject.GetToken<int>("Type");
            var url = $"http://{ip}:{port}/{mainType}/{subType}?Type={type}&FOFFSET=0&FLENGTH={alarm.Param1}&MTYPE=0&FPATH={HttpUtility.UrlPathEncode(alarm.ImgFile)}";
            var snapshotModel = new SnapshotEventModel
            {
                DevName = platData.PlateIdNo,
                ChannelName = $"CH{alarm.Param0 + 1}",
                /* There will be a dropping location below a moment,
                 * So instead of using time from DTC device, we use local client time.
                 */
                EventTime = DateTime.Now,
                SnapshotType = "DevPlanSnapShot".FindKey(),
                Status = "SnapShotSuccess".FindKey(),
                FilePath = url,
                IsFromSnapshotTask = true
            };

            _eventAggregator.GetEvent<AddSnapShotLogEvent>().Publish(snapshotModel);
        }

        //handle the gps data from json .

        private void DoJsonGps(VehicleStateModel vehiState, string devId, JToken jObj, DeviceModel device)
        {
            vehiState.DevId = devId;
            // Receiving GPS proves the device is online. A device marked offline is flipped to
            // online and a change notice is published with StateChanged set.
            if (_devDict.ContainsKey(devId) && _devDict[devId].IOnline == 0)
            {
                _devDict[devId].IOnline = 1;
                _eventAggregator?.GetEvent<RefreshVehicleOnlineInfoEvent>().Publish(new List<VehicleOnlineParam>()
                {
                    new VehicleOnlineParam(){DevId = devId,Online = true,StateChanged = true }
                });
            }

            // The helper fills position and status words from data.state, which the alarm checks
            // below read.
            VehicleStatusHelper.GetVehiStatusFromJson(jObj, vehiState, device);
            if (vehiState.GpsStatus == (uint)VehicleStateFlags.GpsAlarmFlag.AntennaOutage)
            {
                DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(device.DevID, alarmType: ((int)VehicleStateFlags.CommonAlarmFlag.AntennaOutage).ToString());
            }

            // Each alarm group sets one alarm type on the device alarm manager: the video-lost
            // type with its channel detail when any channel has lost video, or the MDVR type with
            // no detail otherwise.
            if (VehicleStatusHelper.HasChannelVideoLost(vehiState.uiStatus, device))
            {
                var videoStatus = VehicleStatusHelper.GetVideoStatus(vehiState.uiStatus, device, true);
                DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(device.DevID,
                    ((int)VehicleStateFlags.CommonAlarmFlag.VideoLost).ToString(), videoStatus);
            }
            else
            {
                DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(device.DevID, alarmType: ((int)VehicleStateFlags.CommonAlarmFlag.MDVR).ToString());
            }

            // Recording works the same way: the RecordingMaster type with detail when any channel
            // is not recording, otherwise the NoRecording type with no detail.
            if (VehicleStatusHelper.HasChannelNoRecording(vehiState.uiStatus, device))
            {
                var recordStatus = VehicleStatusHelper.GetRecordStatus(vehiState.uiStatus, device, true);
                DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(device.DevID,
                    ((int)VehicleStateFlags.CommonAlarmFlag.RecordingMaster).ToString(), recordStatus);
            }
            else
            {
                DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(device.DevID, alarmType: ((int)VehicleStateFlags.CommonAlarmFlag.NoRecording).ToString());
            }

            // Mirror recording is handled only when the message carried a mirror state. An empty
            // description records the NoRecordingStatus type with no detail; otherwise the mirror
            // text is rebuilt with the flag set to true.
            if (vehiState.MirrorRecordStatus != null)
            {
                if (string.IsNullOrEmpty(vehiState.MirrorRecordStatusDesc))
                {
                    DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(device.DevID,
                        ((int)VehicleStateFlags.CommonAlarmFlag.NoRecordingStatus).ToString());
                }
                else
                {
                    string mirrorNoRecordStatus = vehiState.MirrorRecordStatus.Value.GetNoRecordingStatus(device, true);
                    DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(device.DevID,
                        ((int)VehicleStateFlags.CommonAlarmFlag.MirrorNoRecordingStatus).ToString(), mirrorNoRecordStatus);
                }
            }
            // The state is merged before the two events are published, so subscribers that read
            // GetStatus see the new values.
            UpdateVehicleStatus(vehiState);
            _eventAggregator.GetEvent<ReportGpsUpdatedEvent>().Publish(devId);
            _eventAggregator.GetEvent<RefreshVehicleGpsInfoEvent>().Publish(devId);
        }

        private void ReleaseJsonSubscribe()
        {
            // Stops and closes on the UI dispatcher; _jsonHandle itself is not reset here.
            if (_jsonHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.NETCLIENT_JsonStopSubscribe(_jsonHandle);
                    _networkService.NETCLIENT_JsonCloseSubscribe(_jsonHandle);
                });
            }
        }


        private void SubscribeTbox()
        {
            // TBOX subscription needs AppVersion 8211103 or later; below that no TBOX data is
            // subscribed.
            if (UserHelper.Instance.AppVersion < 8211103)
            {
                return;
            }
            int deviceUpdateMode = 8;

            NetApi.NETCLIENT_JsonOpenSubscribeEx(ref _tboxJsonHandle, deviceUpdateMode);
            _networkService.NETCLIENT_JsonRegSubscribeCB(_tboxJsonHandle, this.GetHandle(), _tboxFunJsonCb);

            // Only TBOX devices are placed on this subscription, in mode 8.
            var devIds = _devDict.Values.Where(dev => dev.IsTboxDev()).Select(d => d.DevID).ToList().Select(d => d.ToUtf8DevId()).ToList();
            GPSDeviceIDNO_S[] deviceIds = devIds.ToArray();
            _networkService.NETCLIENT_JsonSetSubscribeDevices(_tboxJsonHandle, deviceIds, deviceIds.Length);
            NetApi.NETCLIENT_JsonUpdateSubscribeDeviceList(_tboxJsonHandle);

            if (_networkService.NETCLIENT_JsonStartSubscribe(_tboxJsonHandle) != 0)
            {
                ReleaseTboxJsonSubscribe();
            }
        }


        /// <summary>
        /// Parses the TBOX subscription payload and handles only messages whose type is tbox; empty
        /// payloads are ignored and exceptions are logged.
        /// </summary>
        private void OnTboxJsonCb(IntPtr pData, int nJsonLen, IntPtr pUsr)
        {
            if (nJsonLen == 0)
            {
                return;
            }

            string strSource = CommonHelper.GetStringFromBytes(CommonHelper.ReadBytesFromPtr(pData, nJsonLen));

            try
            {
                JObject jObj = JsonConvert.DeserializeObject<JObject>(strSource);
                string type = jObj.GetToken<string>("$.type");
                if (type == "tbox")
                {
                    CommonHelper.LogDebug("TBOX json data: " + strSource);
                    TBoxInfoHelper.DoTBoxInfo(jObj.GetToken<JObject>("$.data"));
                }
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug("OnTboxJsonCb failed,error message:" + e.Message + ",strack trace:" + e.StackTrace);
            }
        }

        private void ReleaseTboxJsonSubscribe()
        {
            // Stops and closes on the UI dispatcher; _tboxJsonHandle is not reset here.
            if (_tboxJsonHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.NETCLIENT_JsonStopSubscribe(_tboxJsonHandle);
                    _networkService.NETCLIENT_JsonCloseSubscribe(_tboxJsonHandle);
                });
            }
        }


        public void StartDownGps(Action successCallback, Action failedCallback = null)
        {
            // AppVersion 8221129 or later uses the JSON latest-GPS download; older versions use
            // the binary status download. Both take the same pair of callbacks.
            if (UserHelper.Instance.AppVersion >= 8221129)
            {
                StartDownDevGpsJson(successCallback, failedCallback);
            }
            else
            {
                StartDownStatus(successCallback, failedCallback);
            }
        }

        /// <summary>
        /// This API called to start download the init vehicleGps(speed,parking time,location) informations from data server.
        /// Set NULL to all element of vehicle status list.
        /// </summary>
        public void StartDownStatus(Action successCallback, Action failedCallback = null)
        {
            // The callbacks are kept in fields because the native callback reports the outcome
            // later on another path.
            _vehicleStateCallback = successCallback;
            _vehicleStateFailedCallback = failedCallback;

            var devices = new List<GPSDeviceIDNO_S>();

            // Every device id in the dictionary, JT devices included, is converted on the calling
            // thread before the native work is queued to the UI dispatcher.
            _devDict.Keys.ToList().ForEach(devId => { devices.Add(devId.ToUtf8DevId()); });

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                CommonHelper.LogDebug(string.Format("get device init gps info,device count is {0}", devices.Count));

                try
                {
                    _networkService.OpenDevStatusDown(ref _devStatusHandle);
                    _networkService.RegDevStatusCB(_devStatusHandle, this.GetHandle(), _funDownStatusCb);

                    if (_networkService.StartDevStatusDown(_devStatusHandle) != 0)
                    {
                        _networkService.CloseDevStatusDown(_devStatusHandle);
                    }

                    // The expected record count is set after the start call and before the device
                    // list is sent.
                    _vehiStatusCount = devices.Count;
                    _networkService.SetStatusDevice(_devStatusHandle, devices.ToArray(), devices.Count);
                }
                catch (Exception e)
                {
                    // Any exception from the native calls is published as a client log entry and
                    // reported through the failed callback.
                    _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog { Content = "DeviceManager.GetDeviceState failed.", ExceptionInfo = e });
                    failedCallback?.Invoke();
                }
            });
        }

        /// <summary>
        /// Type 1 is one state record, 2 a failure and 3 the end of the download.
        /// </summary>
        private void OnDownStatusCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            switch (nType)
            {
                case 1:
                    lock (DevStatusLocker)
                    {
                        // Post-decrement: with a count of 3, three records are handled; the fourth
                        // finds 0, is ignored, and leaves the count at -1.
                        if (_vehiStatusCount-- > 0)
                        {
                            var obj = pData.IntPtrToStruct<GPSVehicleState_S>();
                            if (obj.szDevIDNO == null || obj.Gps.uiStatus == null)
                            {
                                // A record without a device id or status words is dropped; the
                                // break leaves the switch.
                                break;
                            }

                            var state = VehicleStateDto.ConvertDto(obj);

                            //get the last valid gps time from _devStatusDict not jtt data.
                            var alarmInfo = GetStatus(state.DevId);
                            if (alarmInfo != null)
                            {
                                state.LastValidGpsTime = alarmInfo.LastValidGpsTime;
                                state.LastValidLatitude = alarmInfo.LastValidLatitude;
                                state.LastValidLongitude = alarmInfo.LastValidLongitude;
                            }

                            UpdateVehicleStatus(state);

                            if (_devDict.ContainsKey(state.DevId))
                            {
                                CommonHelper.LogDebug(string.Format("device({0}),gps time: {1:yyyy-MM-dd HH:mm:ss},lat: {2},lng: {3}", state.DevId, state.GpsTime, state.Latitude, state.Longitude));
                                // For devices other than MAN and TDA, GPS counts as third-party
                                // when bits 28 and 29 of uiStatus[2] are both set; for example
                                // 0x30000000 does and 0x10000000 does not. Third-party devices
                                // then raise LoadThirdPartyDevAlarmsEvent.
                                if (_devDict[state.DevId].DevType != (int)DeviceType.EnumDeviceType.MAN && _devDict[state.DevId].DevType != (int)DeviceType.EnumDeviceType.TDA)
                                {
                                    _devDict[state.DevId].IsGpsDataFromThirdParty = (obj.Gps.uiStatus[2] >> 28 & 3) == 3;
                                    if (_devDict[state.DevId].IsGpsDataFromThirdParty)
                                    {
                                        LoadThirdPartyDevAlarmsEvent?.Invoke(this, new GpsSourceChangedEventArgs(state.DevId,
                                            _devDict[state.DevId].IsGpsDataFromThirdParty,
                                            obj.Gps.uiStatus));
                                    }
                                }

                                //add platform alarm type for china russia device
                                if (_devDict[state.DevId].DevType == (int)DeviceType.EnumDeviceType.ChinaRussiaPublicTransport)
                                {
                                    // ChinaRussiaPublicTransport devices turn their status words
                                    // into platform alarm types, and each type is recorded in the
                                    // alarm manager.
                                    CommonHelper.GetChinaRussiaDeviceAlarm(obj.Gps.uiStatus).ForEach(alarmType =>
                                    {
                                        DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(state.DevId, alarmType.ToString());
                                    });
                                }
                            }
                        }
                    }
                    break;

                case 2:
                    ReleaseDownStatus();
                    _vehicleStateFailedCallback?.Invoke();
                    CommonHelper.LogDebug("down init gps failed.");
                    break;

                case 3:
                    // The snapshot list is rebuilt from the dictionary, unless the dictionary is
                    // empty, before the handle is released and the success callback runs.
                    lock (DevStatusLocker)
                    {
                        if (_devStatusDict.Count > 0)
                        {
                            _allVehicleStatus.Clear();
                            _allVehicleStatus.AddRange(_devStatusDict.Values.ToList());
                        }
                    }

                    ReleaseDownStatus();
                    _vehicleStateCallback?.Invoke();
                    CommonHelper.LogDebug("down init gps success.");
                    break;
            }
        }

        private void ReleaseDownStatus()
        {
            // Stops and closes on the UI dispatcher and resets the handle there.
            if (_devStatusHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.StopDevStatusDown(_devStatusHandle);
                    _networkService.CloseDevStatusDown(_devStatusHandle);
                    _devStatusHandle = 0;
                });
            }
        }

        /// <summary>
        /// 使用JSON接口获取设备的最近的GPS数据
        /// </summary>
        public void StartDownDevGpsJson(Action successCallback, Action failedCallback = null)
        {
            _getGpsSucCallback = successCallback;
            _getGpsFailedCallback = failedCallback;

            // A non-zero result from the open call ends the method with neither callback invoked;
            // a failed start releases the handle.
            if (_networkService.NETCLIENT_JsonOpenDown(ref _jsonDownGpsHandle, 2, 96, 97) == 0)
            {
                _networkService.NETCLIENT_JsonRegDownExCB(_jsonDownGpsHandle, this.GetHandle(), _gpsFunDownJsonCb);
                if (_networkService.NETCLIENT_JsonStartDown(_jsonDownGpsHandle) != 0)
                {
                    ReleaseDownGpsJsonInfo();
                }
            }
        }

        private void OnDownGpsJsonCb(int nType, IntPtr pData, int nDataLen, IntPtr pUsr)
        {
            if ((int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_DATA == nType)//设备GPS
            {
                // Each data chunk is a JSON document of device states. A parse error is logged and
                // that chunk is skipped.
                byte[] dataByte = pData.GetBytes(nDataLen);
                if (UserPrivilegeManager.Instance.EnableLogTrackData)
                {
                    CommonHelper.LogDebug("get dev latest gps:\r\n" + Encoding.UTF8.GetString(dataByte));
                }
                using (var ms = new MemoryStream(dataByte))
                {
                    var deserializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(DevStatusObjDataModel));
                    try
                    {
                        var gpsModel = (DevStatusObjDataModel)deserializer.ReadObject(ms);
                        lock (DevStatusLocker)
                        {
                            gpsModel.datas?.ForEach(d =>
                            {
                                var state = VehicleStateDto.ConvertDto(d);
                                // Last valid GPS fields are carried over from the stored state, as
                                // in OnDownStatusCb. Only devices known in the dictionary take the
                                // record's RecordStatus and have the state merged.
                                var alarmInfo = GetStatus(state.DevId);
                                if (alarmInfo != null)
                                {
                                    state.LastValidGpsTime = alarmInfo.LastValidGpsTime;
                                    state.LastValidLatitude = alarmInfo.LastValidLatitude;
                                    state.LastValidLongitude = alarmInfo.LastValidLongitude;
                                }

                                var dev = GetDevice(d.DevId);
                                if (dev != null)
                                {
                                    dev.NoRecordingAlarmFlag = d.State?.RecordStatus;
                                    UpdateVehicleStatus(state);
                                }
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonHelper.Info("deserialize device list failed,error message: \r\n" + ex.Message + ",stack trace:\r\n" + ex.StackTrace);
                    }
                }
            }
            else if ((int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_FAILED == nType)
            {
                // On failure the handle is released before the failed callback runs.
                ReleaseDownGpsJsonInfo();
                _getGpsFailedCallback?.Invoke();
                CommonHelper.LogDebug("get latest gps failed.");
            }
            else if ((int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_OVER == nType)
            {
                // On success the snapshot is rebuilt, unless the dictionary is empty, before the
                // handle is released and the success callback runs.
                lock (DevStatusLocker)
                {
                    if (_devStatusDict.Count > 0)
                    {
                        _allVehicleStatus.Clear();
                        _allVehicleStatus.AddRange(_devStatusDict.Values.ToList());
                    }
                }

                ReleaseDownGpsJsonInfo();
                _getGpsSucCallback?.Invoke();
                CommonHelper.LogDebug("get latest gps succeed.");
            }
        }

        private void ReleaseDownGpsJsonInfo()
        {
            // Unregisters the callback first so that no late chunk reaches OnDownGpsJsonCb, then
            // stops, closes and resets the handle on the UI dispatcher.
            if (_jsonDownGpsHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.NETCLIENT_JsonRegDownCB(_jsonDownGpsHandle, this.GetHandle(), null);
                    _networkService.NETCLIENT_JsonStopDown(_jsonDownGpsHandle);
                    _networkService.NETCLIENT_JsonCloseDown(_jsonDownGpsHandle);
                    _jsonDownGpsHandle = 0;
                });
            }
        }

        /// <summary>
        /// This API called actively to start listen the vehicle on line status change.
        /// The device on line status include.(on ,off).
        /// </summary>
        private void StartMonitorVehiOnlineStatus()
        {
            // Opens the online-status channel once for all non-JT devices. A failed start closes
            // the channel and resets the handle to zero.
            if (_lVehiStatus == 0)
            {
                _networkService.VSOpenVehiStatus(ref _lVehiStatus);
                var devices = _devDict.Values.Where(dev => !dev.IsJtDev).Select(d => d.DevID).ToList().Select(d => d.ToUtf8DevId()).ToList();
                GPSDeviceIDNO_S[] deviceIds = devices.ToArray();
                _networkService.VSSetStatusDevice(_lVehiStatus, deviceIds, deviceIds.Length);
                _networkService.VSSetStatusCB(_lVehiStatus, this.GetHandle(), _funcFunVehiStatusCb);

                if (_networkService.VSStartVSChan(_lVehiStatus) != 0)
                {
                    _networkService.VSCloseVehiStatus(_lVehiStatus);
                    _lVehiStatus = 0;
                }
            }
        }

        /// <summary>
        /// Device On-line Status Notify.Callback.
        /// </summary>
        /// <param name="pVehirun"></param>
        /// <param name="pOnline"></param>
        /// <param name="nCount"></param>
        /// <param name="pUsr"></param>
        private unsafe void OnVehiStatusCb(IntPtr pVehirun,
            IntPtr pOnline,
            int nCount,
            IntPtr pUsr)
        {
            // pVehirun points at nCount consecutive GPSVehicleState_S structs and pOnline at
            // nCount bytes. Entry i of both belongs to the same device. Example: with struct size
            // S, the second struct starts at byte offset S.
            try
            {
            var stateSize = Marshal.SizeOf(typeof(GPSVehicleState_S));
            var devIds = new List<string>();
            byte* pVehiRun = (byte*)pVehirun.ToPointer();

            for (int i = 0; i < nCount; i++)
            {
                var count = i * stateSize;

                //状态数据保存.
                byte[] vehiRuns = new byte[stateSize];
                // Each struct is copied into a managed array and then into a fresh unmanaged
                // buffer, which is marshalled and freed; only the device id is kept from it.
                for (int j = 0; j < stateSize; j++)
                {
                    byte tempVehi = *(pVehiRun + count + j);
                    vehiRuns[j] = tempVehi;
                }

                var ptr = Marshal.AllocHGlobal(stateSize);
                Marshal.Copy(vehiRuns, 0, ptr, stateSize);

                var gpsState = VehicleStateDto.ConvertDto(ptr.IntPtrToStruct<GPSVehicleState_S>());
                devIds.Add(gpsState.DevId);

                Marshal.FreeHGlobal(ptr);
            }

            var vehiOnlines = new byte[nCount];
            Marshal.Copy(pOnline, vehiOnlines, 0, nCount);
            // A byte of 1 means online; any other value means offline.
            var onlines = vehiOnlines.Select(t => (t == 1)).ToList();

            if (devIds.Any())
            {
                var payLoads = new List<VehicleOnlineParam>();
                lock (DevLocker)
                {
                    for (int x = 0; x < devIds.Count; x++)
                    {
                        // The flag of every device in the batch is stored, and one notice per
                        // device is queued, whether or not the flag changed.
                        if (_devOnlineStateDict.ContainsKey(devIds[x]))
                        {
                            _devOnlineStateDict[devIds[x]] = onlines[x];
                        }
                        else
                        {
                            _devOnlineStateDict.Add(devIds[x], onlines[x]);
                        }

                        payLoads.Add(new VehicleOnlineParam { DevId = devIds[x], Online = onlines[x] });
                        CommonHelper.LogDebug(string.Format("dev({0}),online({1})", devIds[x], onlines[x]));
                    }
                }

                // The publish runs on a separate task, so the native callback returns without
                // waiting for subscribers.
                Task.Factory.StartNew(() =>
                {
                    CommonHelper.LogDebug("update all devices online status.");
                    _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Publish(payLoads);
                });
            }
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug("onvehistatuscb triggered exception,error msg(" + e.Message + "),stacktrace(" + e.StackTrace + ")");
            }
        }

        private void ReleaseVehiStatus()
        {
            // Stops and closes the online-status channel on the UI dispatcher and resets the
            // handle there.
            if (_lVehiStatus != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.VSStopVSChan(_lVehiStatus);
                    _networkService.VSCloseVehiStatus(_lVehiStatus);
                    _lVehiStatus = 0;
                });
            }
        }

        private void StartVehiRun()
        {
            // With SupportSixteenChn, GPS comes from JSON subscriptions, plus the TBOX
            // subscription. Otherwise the native running channel is opened once; its extra-state
            // callback is registered only when IsSvrVerV7 is true, and a failed start closes it
            // and resets the handle.
            if (UserHelper.Instance.SupportSixteenChn)
            {
                //device online status and gps get using json from api /ivmsapi.do version >= 8211021
                if (UserHelper.Instance.AppVersion >= 8211021)
                {
                    SubscribeJsonGpsEx();
                }
                else
                {
                    SubscribeJsonGps();
                }
                SubscribeTbox();
            }
            else
            {
                if (_lVehiRun == 0)
                {
                    _networkService.VROpenVehiRun(ref _lVehiRun);
                    _networkService.VRSetRunningCB(_lVehiRun, this.GetHandle(), _funcVehiRunningCb);

                    if (AppHelper.Instance.IsSvrVerV7())
                    {
                        _networkService.VRSetStateExDataCB(_lVehiRun, this.GetHandle(), _funStateExDataCb);
                    }

                    if (_networkService.VRStartVRChan(_lVehiRun) != 0)
                    {
                        _networkService.VRCloseVehiRun(_lVehiRun);
                        _lVehiRun = 0;
                    }
                }
            }
        }

        private void OnStateExDataCb(IntPtr vehiStateExData, IntPtr pUsr)
        {
            // Only data type 1 is decoded. The string is converted to UTF-8 bytes, and a byte
            // count that differs from the alarm struct size drops the record.
            var stateExData = vehiStateExData.IntPtrToStruct<GPSVehicleStateExData_S>();

            //EXTEN_BSD_DSM_ALARM_BLOCK
            if (stateExData.nDataType == 1)
            {
                byte[] data = Encoding.UTF8.GetBytes(stateExData.cData);

                var stateSize = Marshal.SizeOf(typeof(GPSVehicleStateExDataAlarm_S));
                if (stateSize != data.Length)
                {
                    return;
                }

                var ptr = Marshal.AllocHGlobal(stateSize);
                Marshal.Copy(data, 0, ptr, stateSize);

                var bsdDsmAlarm = ptr.IntPtrToStruct<GPSVehicleStateExDataAlarm_S>();
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Vehicle Gps,status Realtime Callback.
        /// </summary>
        private void OnVehiRunningCb(IntPtr vehiRun, IntPtr pUsr)
        {
            // A message with an empty id is ignored. For a non-empty id the two GPS events are
            // published even when the device is unknown, although UpdateVehicleStatus stores
            // nothing for it.
            var obj = vehiRun.IntPtrToStruct<GPSVehicleState_S>();

            string devId = CommonHelper.GetStringFromBytes(obj.szDevIDNO);

            if (string.IsNullOrEmpty(devId))
            {
                return;
            }

            var state = VehicleStateDto.ConvertDto(obj);

            UpdateVehicleStatus(state);

            _eventAggregator.GetEvent<ReportGpsUpdatedEvent>().Publish(state.DevId);
            _eventAggregator.GetEvent<RefreshVehicleGpsInfoEvent>().Publish(state.DevId);

            DeviceModel dev;
            if (_devDict.TryGetValue(devId, out dev))
            {
                // Receiving a running record for an offline device flips it to online and
                // publishes a change notice, as in DoJsonGps.
                if (dev.IOnline == 0)
                {
                    dev.IOnline = 1;
                    _eventAggregator?.GetEvent<RefreshVehicleOnlineInfoEvent>().Publish(new List<VehicleOnlineParam>()
                    {
                        new VehicleOnlineParam(){DevId = devId,Online = true,StateChanged = true }
                    });
                }

                if (UserPrivilegeManager.Instance.EnableLogGpsData)
                {
                    CommonHelper.Info($"received new gps:devId({devId}),gpsTime({obj.Gps.Time.ToDTime()}),location({obj.Gps.Longitude},{obj.Gps.Latitude})");
                }

                // Here the third-party test applies to every device type, and
                // GpsSourceChangedEvent is raised on every message, not only when the value
                // changes.
                dev.IsGpsDataFromThirdParty = (obj.Gps.uiStatus[2] >> 28 & 3) == 3;
                GpsSourceChangedEvent?.Invoke(this, new GpsSourceChangedEventArgs(devId, dev.IsGpsDataFromThirdParty, obj.Gps.uiStatus));

                //add platform alarm type for china russia device
                if (dev.DevType == (int)DeviceType.EnumDeviceType.ChinaRussiaPublicTransport)
                {
                    CommonHelper.GetChinaRussiaDeviceAlarm(obj.Gps.uiStatus).ForEach(alarmType =>
                    {
                        DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(devId, alarmType.ToString());
                    });
                }

                // MAN and TDA devices also mirror the last valid position into ExtVehiGps,
                // converting from millionths of a degree: 22543210 becomes 22.54321.
                if (dev.DevType == (int)DeviceType.EnumDeviceType.MAN || dev.DevType == (int)DeviceType.EnumDeviceType.TDA)
                {
                    dev.ExtVehiGps.Lng = state.LastValidLongitude / 1000000.0;
                    dev.ExtVehiGps.Lat = state.LastValidLatitude / 1000000.0;
                    dev.ExtVehiGps.DevTime = state.GpsTime;
                }
            }
        }

        /// <summary>
        /// It is used to subscribe the vehicle gps message of vehicle identified by the given devIds.
        /// </summary>
        public void SubscribeDevsGps(List<string> devIds)
        {
            // An empty list returns at once; a null list throws on Any.
            if (!devIds.Any())
            {
                return;
            }

            // For AppVersion 8211021 or later, devices are added to the JSON subscription, which
            // must already be open. Each id known in the dictionary is added with its own call,
            // and the list is pushed once at the end.
            if (UserHelper.Instance.AppVersion >= 8211021)
            {
                if (_jsonHandle == 0)
                {
                    return;
                }

                devIds.ForEach(devId =>
                {
                    if (_devDict.ContainsKey(devId))
                    {
                        NetApi.NETCLIENT_JsonAddSubscribeDevice(_jsonHandle, new[] { devId.ToUtf8DevId() });
                    }
                });

                NetApi.NETCLIENT_JsonUpdateSubscribeDeviceList(_jsonHandle);
            }
            else
            {
                // For older versions, only sessions without SupportSixteenChn use the native
                // running channel; with SupportSixteenChn nothing is subscribed here.
                if (!UserHelper.Instance.SupportSixteenChn)
                {
                    if (_lVehiRun == 0)
                    {
                        return;
                    }

                    devIds.ForEach(devId =>
                    {
                        if (_devDict.ContainsKey(devId) && !_devDict[devId].IsJtDev)
                        {
                            // The native channel needs the numeric nID as well as the string id,
                            // so only non-JT devices found in the dictionary are added.
                            _networkService.VRAddDevice(_lVehiRun, _devDict[devId].nID, devId);
                        }
                    });

                    _networkService.VRUpdateDeviceList(_lVehiRun);
                }
            }
        }

        /// <summary>
        /// It is used to unsubscribe the vehicle gps message of vehicle identified by the given devIds.
        /// </summary>
        public void UnsubscribeDevsGps(List<string> devIds)
        {
            // Mirrors SubscribeDevsGps: an empty list returns, and the same version and handle
            // checks choose the JSON or native path. Unknown and JT devices are skipped on both
            // paths.
            if (!devIds.Any())
            {
                return;
            }

            if (UserHelper.Instance.AppVersion >= 8211021)
            {
                if (_jsonHandle == 0)
                {
                    return;
                }

                devIds.ForEach(devId =>
                {
                    if (_devDict.ContainsKey(devId) && !_devDict[devId].IsJtDev)
                    {
                        NetApi.NETCLIENT_JsonRemoveSubscribeDevice(_jsonHandle, new[] { devId.ToUtf8DevId() });
                    }
                });

                NetApi.NETCLIENT_JsonUpdateSubscribeDeviceList(_jsonHandle);
            }
            else
            {
                if (!UserHelper.Instance.SupportSixteenChn)
                {

                    if (_lVehiRun == 0)
                    {
                        return;
                    }

                    devIds.ForEach(devId =>
                    {
                        if (_devDict.ContainsKey(devId) && !_devDict[devId].IsJtDev)
                        {
                            _networkService.VRDelDevice(_lVehiRun, _devDict[devId].nID);
                        }
                    });

                    _networkService.VRUpdateDeviceList(_lVehiRun);
                }
            }
        }

        /// <summary>
        /// Single-device form of SubscribeDevsGps. Here JT devices are excluded on the JSON path
        /// too, and the list is pushed only when the device was added.
        /// </summary>
        public void SubscribeDevGps(string devId)
        {
            if (UserHelper.Instance.AppVersion >= 8211021)
            {
                if (_jsonHandle == 0)
                {
                    return;
                }

                if (_devDict.ContainsKey(devId) && !_devDict[devId].IsJtDev)
                {
                    NetApi.NETCLIENT_JsonAddSubscribeDevice(_jsonHandle, new[] { devId.ToUtf8DevId() });
                    NetApi.NETCLIENT_JsonUpdateSubscribeDeviceList(_jsonHandle);
                }
            }
            else
            {
                if (!UserHelper.Instance.SupportSixteenChn)
                {
                    if (_lVehiRun == 0)
                    {
                        return;
                    }

                    if (_devDict.ContainsKey(devId) && !_devDict[devId].IsJtDev)
                    {
                        _networkService.VRAddDevice(_lVehiRun, _devDict[devId].nID, devId);
                        _networkService.VRUpdateDeviceList(_lVehiRun);
                    }
                }
            }
        }

        /// <summary>
        /// Single-device form of UnsubscribeDevsGps; nothing is sent for an unknown or JT device.
        /// </summary>
        public void UnsubscribeDevGps(string devId)
        {
            if (UserHelper.Instance.AppVersion >= 8211021)
            {
                if (_jsonHandle == 0)
                {
                    return;
                }

                if (_devDict.ContainsKey(devId) && !_devDict[devId].IsJtDev)
                {
                    NetApi.NETCLIENT_JsonRemoveSubscribeDevice(_jsonHandle, new[] { devId.ToUtf8DevId() });
                    NetApi.NETCLIENT_JsonUpdateSubscribeDeviceList(_jsonHandle);
                }
            }
            else
            {
                if (!UserHelper.Instance.SupportSixteenChn)
                {
                    if (_lVehiRun == 0)
                    {
                        return;
                    }

                    if (_devDict.ContainsKey(devId) && !_devDict[devId].IsJtDev)
                    {
                        _networkService.VRDelDevice(_lVehiRun, _devDict[devId].nID);
                        _networkService.VRUpdateDeviceList(_lVehiRun);
                    }
                }
            }
        }

        /// <summary>
        /// Stop the serivce of monitor vehicle on-line status and gps message.
        /// </summary>
        private void ReleaseDevStatus()
        {
            // Both native callbacks are unregistered before the channel stops, so no late record
            // reaches OnVehiRunningCb or OnStateExDataCb. The handle is reset on the UI
            // dispatcher.
            if (_lVehiRun != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.VRSetRunningCB(_lVehiRun, this.GetHandle(), null);
                    _networkService.VRSetStateExDataCB(_lVehiRun, this.GetHandle(), null);
                    _networkService.VRStopVRChan(_lVehiRun);
                    _networkService.VRCloseVehiRun(_lVehiRun);
                    _lVehiRun = 0;
                });
            }
        }

        /// <summary>
        /// Load device recent alarms. without this operation,the device in tree will not have any alarm with other started time.
        /// </summary>
        private void GetDeviceRecentlyAlarms(Action afterAction)
        {
            CommonHelper.LogDebug("start to get device recent alarms");
            // The request carries a CRC32 string of a fresh GUID, and it asks for compression only
            // when the user has the compression permission.
            var apiRequest = new IvmsGetAlarmRequestModel
            {
                Cmd = "ivmsGetAlarm",
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString()),
                IsCompress = UserPrivilegeManager.Instance.HasXmlPermission("config.enableCompressAlarm") ? 1 : 0,
            };

            _jt808NetService.WebSocketRequest(apiRequest, (p) =>
            {
                CommonHelper.LogDebug("end loading recent alarms.");
                try
                {
                    // An empty response returns early, but the finally block below still runs
                    // afterAction.
                    if (string.IsNullOrEmpty(p))
                    {
                        return;
                    }

                    JObject jObject = JsonConvert.DeserializeObject<JObject>(p);
                    int isCompress = jObject.GetToken<int>("$.isCompress");
                    // A missing status token throws. The catch logs it and afterAction still runs.
                    if (jObject.SelectToken("$.status").ToObject<int>() == 0)
                    {
                        List<JToken> models = null;
                        if (isCompress == 1)
                        {
                            // Compressed data is unzipped from base64 and reshaped into an array.
                            // Example: {"devalarm" :[{...}]} loses the "devalarm" : text (the
                            // space before the colon must match), then its outer braces, and
                            // leaves [{...}].
                            var strRes = jObject.GetToken<string>("$.data").UnzipTrackBase64String();
                            strRes = strRes.Replace("\"devalarm\" :", "");
                            strRes = strRes.TrimStart('{').TrimEnd('}');
                            strRes = strRes.StartsWith("[") ? strRes : "[" + strRes + "]";
                            CommonHelper.LogDebug("latest alarm info:\r\n" + strRes);
                            models = JsonConvert.DeserializeObject<JArray>(strRes).ToList();
                        }
                        else
                        {
                            models = jObject.SelectToken("$.data").ToObject<JArray>().ToList();
                        }

                        models?.ForEach(alarm =>
                        {
                            var devId = alarm.SelectToken("$.devIdno")?.ToString();
                            if (!string.IsNullOrEmpty(devId))
                            {
                                // Add throws for a device id already in the dictionary. The catch
                                // turns that into a log line and skips the remaining alarms of
                                // this response.
                                _devLatestAlarmInfo.Add(devId, alarm);
                            }
                        });
                        CommonHelper.LogDebug("succeed to get dev latest alarm info.");
                    }
                    else
                    {
                        CommonHelper.LogDebug("failed to get dev latest alarm info.");
                    }
                }
                catch (Exception e)
                {
                    CommonHelper.LogDebug("failed to get dev latest alarm info,error msg:" + e.Message);
                }
                finally
                {
                    // afterAction runs exactly once for a delivered response, whatever its
                    // outcome. The failure callback below also runs it, so loading always reaches
                    // LoadVechilesCompletedEvent.
                    afterAction?.Invoke();
                }
            }, () =>
            {
                afterAction?.Invoke();
            }, 30000);
        }

        /// <summary>
        /// Subscribe client event.
        /// </summary>
        private void Subscribe()
        {
            // Copies edited device properties into the stored device under DevLocker. The indexer
            // throws for an id that is not in the dictionary. The plate number is set to the new
            // device name.
            _eventAggregator.GetEvent<DevInfoChangedEvent>().Subscribe(p =>
            {
                lock (DevLocker)
                {
                    var m = _devDict[p.DevId];
                    m.ChannelNum = p.ChannelNum;
                    m.Channels = p.ChannelNames;
                    m.IoNum = p.IoInNum;
                    m.IoNames = p.IoInNames;
                    m.IoExtentNames = p.IoInExtents;
                    m.TempSensorNum = p.TempSensorNum;
                    m.TempSensorNames = p.TempSensorNames;
                    m.VehicleIcon = p.DevIcon;
                    m.DevType = p.DevType;
                    m.DevName = p.DevName;
                    m.OndutyDriver = p.DriverName;
                    m.DriverPhone = p.DriverTel;
                    m.VechileNo = p.DevName; //and vehicle license plate number.
                    m.SimCard = p.SimCard;
                    m.VehicleBrand = p.VehiBrand;
                    m.VehicleCompany = p.VehiCompany;
                    m.VehicleUse = p.VehiUse;
                    m.VehicleType = p.VehiType;
                    m.PayEnable = p.PayEnable;
                    m.cPayDelayDay = p.PayDelayDay;
                    m.cPayMonth = p.PayMonth;
                    m.cPayPeriod = p.PayPeriod;
                    m.uiPayBegin = p.PayBegin;
                    m.due_date = p.Due_date;
                    m.PeripheralProtocol = p.PeripheralProtocol;
                }
            });

            // Maps the bool onto IOnline as 1 or 0; an unknown id is ignored.
            _eventAggregator.GetEvent<UpdateVehicleOnlineStatusCacheEvent>().Subscribe(p =>
            {
                if (_devDict.ContainsKey(p.DevId))
                {
                    _devDict[p.DevId].IOnline = p.Online ? 1 : 0;
                }
            });

            // The second argument to Subscribe keeps a strong reference to the handler. A report
            // for a known id is merged into the stored report; a new id stores the published
            // object itself.
            _eventAggregator.GetEvent<ReportTpmsStatusEvent>().Subscribe(p =>
            {
                if (string.IsNullOrEmpty(p?.DevId))
                {
                    return;
                }

                if (_devTpmsDict.ContainsKey(p.DevId))
                {
                    _devTpmsDict[p.DevId].MemberClone(p);
                }
                else
                {
                    _devTpmsDict.Add(p.DevId, p);
                }
            }, true);
            // Merges extra GPS values into the device's ExtVehiGps. The two GPS events are
            // published even when the device id is unknown.
            _eventAggregator.GetEvent<NotifyExGpsChangedEvent>().Subscribe(p =>
            {
                if (p == null)
                {
                    return;
                }

                if (_devDict.ContainsKey(p.DevId))
                {
                    _devDict[p.DevId].ExtVehiGps.MemberClone(p);
                }

                _eventAggregator.GetEvent<ReportGpsUpdatedEvent>().Publish(p.DevId);
                _eventAggregator.GetEvent<RefreshVehicleGpsInfoEvent>().Publish(p.DevId);
            });

            // Runs on the thread that publishes the closing event and queues the release of both
            // JSON subscriptions.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                ReleaseJsonSubscribe();
                ReleaseTboxJsonSubscribe();
            }, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// Each delegate is kept in a static field so that the garbage collector cannot collect it
        /// while the native library may still call it. This must run before any Reg or Set call
        /// passes these fields to native code.
        /// </summary>
        private void InitCallbackDelegates()
        {
            _funcFunVehiStatusCb = OnVehiStatusCb;
            _funcFunDownDevCbEx = OnDownDevCb;
            _funcVehiRunningCb = OnVehiRunningCb;
            _funStateExDataCb = OnStateExDataCb;
            _funDownStatusCb = OnDownStatusCb;
            _funDownJsonCb = OnDownJsonCb;
            _gpsFunDownJsonCb = OnDownGpsJsonCb;
            _funJsonCb = OnJsonCb;
            _tboxFunJsonCb = OnTboxJsonCb;
        }

        public bool HasDiskAlarm(DeviceModel dev)
        {
            // Tests for the localized disk-error text as a substring of AlarmInfo; a null
            // AlarmInfo throws.
            string alarmInfo = "AlarmTypeDiskErr".FindKey();
            return dev.AlarmInfo.Contains(alarmInfo);
        }

        public void UpLoadDevDiskAlarm(DeviceModel dev, string alarmInfo)
        {
            string alarmInfoTemp = "AlarmTypeDiskErr".FindKey();
            if (dev.AlarmInfo.Contains(alarmInfoTemp))
            {
                var num = dev.AlarmInfo.Split(alarmInfoTemp.ToCharArray()).Count();
            }
        }

        #region 根据状态构造Json json发送到JS端

        /// <summary>
        /// Get updated vehicle extend params
        /// </summary>
        /// <param name="vehicleState"></param>
        /// <returns></returns>
        public UpdateVehicleJsonParam GetUpdateVehicleParam(VehicleStateModel vehicleState, VehicleNode vehiceNode = null)
        {
            // The device must exist, because it is dereferenced below. Positions are in millionths
            // of a degree: 113254321 becomes 113.254321. When the current position is invalid and
            // the last valid one is valid, the last valid one is used.
            var device = GetDevice(vehicleState.DevId);

            double lon = (vehicleState.Longitude) / 1000000.0;
            double lat = (vehicleState.Latitude) / 1000000.0;

            if (!CommonHelper.IsValidPosition(vehicleState.Longitude, vehicleState.Latitude) && CommonHelper.IsValidPosition(vehicleState.LastValidLongitude, vehicleState.LastValidLatitude))
            {
                lon = (vehicleState.LastValidLongitude) / 1000000.0;
                lat = (vehicleState.LastValidLatitude) / 1000000.0;
            }

            int moveDir = 0;

            //Add tpms alarm compose with platform alarm.
            var objTpms = Instance.GetDevTpms(device.DevID);
            // The TPMS alarm and status strings of the device are joined with commas into
            // MapTpmsStatus.
            var tpms = new List<string> { objTpms?.DevTpmsAlarmStatus, objTpms?.DevTpmsStatus };
            device.MapTpmsStatus = tpms.JoinTogether(',');

            // The alarm text is stored on both the device and the state before GetVehicleStatus
            // runs, because that method reads it from the state.
            string alarmInfo = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(vehicleState, device);

            device.TimeGPS = vehicleState.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
            device.usDirection = (ushort)vehicleState.Direction;
            device.Spd = CommonHelper.GetSpeedWithUnitAndDirection(vehicleState.Speed, vehicleState.Direction);
            // Without a location text, the coordinates are written as latitude then longitude with
            // six decimals, for example 22.543210,113.254321; they are taken before FixGps is
            // applied.
            device.Location = !string.IsNullOrEmpty(vehicleState?.Location) ? vehicleState?.Location : $"{lat:F6},{lon:F6}";
            device.YouLiang = vehicleState.YouLiang;
            device.LiCheng = CommonHelper.GetMileageWithUnit(vehicleState.LiCheng);

            // The status line always has the online text and the network type; the ACC text is
            // added only when the setting asks for it.
            var statusList = new List<string>
            {
                device.IOnline.GetOnlineStatus(),
                vehicleState.NetworkType.GetNetworkTypeStatus(vehiceNode)
            };

            if (AppHelper.Instance.IsShowAccStatus())
            {
                statusList.Add(vehicleState.AccSattus.GetAccStatus());
            }

            device.GPSStatu = statusList.JoinTogether(',');

            // For any device type other than 11, the temperature and OBD texts are refreshed; for
            // type 11 they keep their previous values.
            if (device.DevType != 11)
            {
                string temperatureSensorStatus = VehicleStatusHelper.GetTemperatureSensorStatus(vehicleState.temperatureSensors, device);
                device.TemperatureInfo = temperatureSensorStatus;
                device.MapOBDStatus = vehicleState.GetObdStatus();
            }

            device.AlarmInfo = alarmInfo;
            vehicleState.AlarmInfo = alarmInfo;
            device.VehicleStatus = Instance.GetVehicleStatus(device.IOnline, vehicleState);
            device.MapVehicleStatus = device.GetMapVehicleStatus(vehicleState, vehiceNode);

            string vehicleStatusDesc = device.GetVehicleStatusDesc(vehicleState);
            moveDir = (int)vehicleState.Direction;

            // Only a valid position is passed through FixGps, which writes its result back into
            // the same variables.
            if (CommonHelper.IsValidPosition(lon, lat))
            {
                CommonHelper.FixGps(lon, lat, ref lon, ref lat);
            }

            return new UpdateVehicleJsonParam
            {
                DevId = device.DevID,
                DevName = device.DevName,
                Id = device.nID,
                GpsTime = vehicleState.GpsTime,
                CarrayIcon = (int)vehicleState.UcCarry,
                MoveDirection = moveDir.GetVehicleDirection(),
                Longitude = $"{lon:f6}",
                Latitude = $"{lat:f6}",
                Speed = device.Spd,
                VehicleStatus = device.VehicleStatus,
                VehicleIcon = device.VehicleIcon,
                StatusDesc = vehicleStatusDesc,
                IsJtDev = device.IsJtDev,
                IsOnline = device.IOnline == 1,
                ChNum = device.ChannelNum,
                ChNames = device.Channels,
                ShowMenu = device.DevType.ShowMapVehicleMenu(device.ProtocolType),
                HasArrear = CommonHelper.IsArrear(device)
            };
        }

        /// <summary>
        /// Get updated vehicle extend params
        /// </summary>
        public UpdateVehicleJsonParam GetExtUpdateVehicleParam(DeviceModel device)
        {
            // ExtVehiGps keeps the last valid position in degrees already, so there is no scaling
            // here. The status comes from the TBOX icon rules.
            double lon = device.ExtVehiGps.LastValidLng;
            double lat = device.ExtVehiGps.LastValidLat;

            if (CommonHelper.IsValidPosition(lon, lat))
            {
                CommonHelper.FixGps(lon, lat, ref lon, ref lat);
            }

            int vehicleStatus = Instance.GetTboxVehicleStatusIcon(device.IOnline, device.ExtVehiGps.GpsValid,
                device.ExtVehiGps.AlarmInfo);

            return new UpdateVehicleJsonParam
            {
                DevId = device.DevID,
                DevName = device.DevName,
                Id = device.nID,
                GpsTime = device.ExtVehiGps.DevTime,
                MoveDirection = ((int)device.ExtVehiGps.Direction).GetVehicleDirection(),
                Longitude = $"{lon:f6}",
                Latitude = $"{lat:f6}",
                Speed = device.ExtVehiGps.Speed,
                VehicleStatus = vehicleStatus,
                VehicleIcon = device.VehicleIcon,
                StatusDesc = CommonHelper.GetExtVehiStatusDesc(device),
                IsJtDev = false,
                IsOnline = device.IOnline == 1,
                ChNum = device.ChannelNum,
                ChNames = device.Channels,
                ShowMenu = device.DevType.ShowMapVehicleMenu(device.ProtocolType),
                HasArrear = CommonHelper.IsArrear(device)
            };
        }

        /// <summary>
        /// Get updated JT 808 vehicle extend params
        /// </summary>
        /// <param name="jtStatus"></param>
        /// <returns></returns>
        public UpdateVehicleJsonParam GetJtUpdateVehicleParam(JtVehicleStateModel jtStatus)
        {
            // JT coordinates are used without scaling. An invalid current position is replaced by
            // the last valid one, and FixGps runs only when the result is valid.
            var device = GetDevice(jtStatus.DevId);
            int vehicleStatus = 0;

            //Add tpms alarm compose with platform alarm.
            var objTpms = Instance.GetDevTpms(device.DevID);
            var tpms = new List<string> { objTpms?.DevTpmsAlarmStatus, objTpms?.DevTpmsStatus };
            device.MapTpmsStatus = tpms.JoinTogether(',');

            double lon = jtStatus.Longitude;
            double lat = jtStatus.Latitude;

            if (!CommonHelper.IsValidPosition(lon, lat))
            {
                lon = jtStatus.LastValidLongitude;
                lat = jtStatus.LastValidLatitude;
            }

            if (CommonHelper.IsValidPosition(lon, lat))
            {
                CommonHelper.FixGps(lon, lat, ref lon, ref lat);
            }

            // Despite its name, this variable holds the direction, which is used only for
            // MoveDirection; the status code goes into device.VehicleStatus.
            vehicleStatus = jtStatus.Direction;
            // A reporting state takes its alarm text from the JT vehicle alarm info. Otherwise the
            // device and platform alarm statuses are both filled, and GetJtVehileStatus reads them
            // next.
            if (jtStatus.IsReporting)
            {
                jtStatus.DevAlarmInfo = DeviceAlarmManager.Instance.GetJtVehicleAlarmInfo(device.DevID);
            }
            else
            {
                jtStatus.DevAlarmInfo = DeviceAlarmManager.Instance.GetJtDevAlarmStatus(device.DevID);
                jtStatus.DevPlatformAlarmInfo = DeviceAlarmManager.Instance.GetJtDevPlatformAlarmStatus(device.DevID);
            }

            string vehicleStatusDesc = jtStatus.GetMonitorJtVehicleStatusDesc(device.MapTpmsStatus,device);

            device.VehicleStatus = GetJtVehileStatus(jtStatus, device.IOnline == 1);

            return new UpdateVehicleJsonParam
            {
                DevId = device.DevID,
                DevName = device.DevName,
                Id = device.nID,
                GpsTime = Convert.ToDateTime(jtStatus.GpsTime),
                CarrayIcon = 0,
                MoveDirection = vehicleStatus.GetVehicleDirection(),
                Longitude = $"{lon:f6}",
                Latitude = $"{lat:f6}",
                Speed = jtStatus.Spd,
                VehicleStatus = device.VehicleStatus,
                VehicleIcon = device.VehicleIcon,
                StatusDesc = vehicleStatusDesc,
                IsJtDev = device.IsJtDev,
                IsOnline = device.IOnline == 1,
                ChNum = device.ChannelNum,
                ChNames = device.Channels,
                ShowMenu = device.DevType.ShowMapVehicleMenu(device.ProtocolType),
                HasArrear = CommonHelper.IsArrear(device)
            };
        }
        #endregion

        #region 构造GPSDevice,GPSDevgroup
        /// <summary>
        /// 获取设备组
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        private DeviceGroupModel GetGroup(Group group)
        {
            // A group whose parent id equals its own id is treated as a root child. Example: id 7
            // with parent 7 gets nParent 0; id 7 with parent 3 keeps 3.
            var m = new DeviceGroupModel { nID = group.id };

            int parent = group.parent_id;

            m.nParent = m.nID == parent ? 0 : parent;

            m.Name = group.name;

            return m;
        }

        /// <summary>
        /// 获取设备
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private DeviceModel GetDeviceModel(Device model)
        {
            // Always builds a new model from the JSON device; bit 0 of SupportDiskTypeSearch gives
            // the disk-type search flag, while the whole value is kept in DiskExtInfo.
            var m = new DeviceModel
            {
                nID = model.id,
                DevID = model.idno,
                DevName = model.name,
                Imei = model.hardwareInfo?.Imei,
                RecSearchCmdVer = model.hardwareInfo?.RecSearchCmdVer ?? 0,
                DevType = model.device_type,
                PayEnable = model.pay_enable,
                cPayPeriod = model.pay_period,
                ProtocolType = model.protocol,
                cPayMonth = model.pay_month,
                cPayDelayDay = model.pay_delay_day,
                uiPayBegin = model.pay_begin,
                due_date = (uint)model.due_date,
                PeripheralProtocol = model.adas_protocol_type,
                DevChnType = model.device_chn_type,
                Jt808VehicleType = model.jt808_vehicle_type,
                SupportIvms = model.IsIvmsSupported,
                SupportDiskTypeSearch = (model.SupportDiskTypeSearch & 0x01) == 0x01,
                DiskExtInfo = model.SupportDiskTypeSearch,
                DrivingRecorderVersion = model.driving_recorder_standard,
                Drivers = model.Drivers,
                ExtVehiGps = new ExVehicleGpsModel(),
            };

            var validGps = model.map_valid;
            int naLat = model.map_lat;
            int naLng = model.map_lng;

            // LastStatus.LastPos, when present, replaces the map position. For MAN and TDA devices
            // it also fills ExtVehiGps; there the last valid position is set only when the
            // position is valid.
            if (model?.LastStatus?.LastPos != null)
            {
                naLat = model.LastStatus.LastPos.Lat;
                naLng = model.LastStatus.LastPos.Lng;
                if (model.device_type == (int)DeviceType.EnumDeviceType.MAN || model.device_type == (int)DeviceType.EnumDeviceType.TDA)
                {
                    m.ExtVehiGps.Lat = naLat / 1000000.0;
                    m.ExtVehiGps.Lng = naLng / 1000000.0;
                    if (CommonHelper.IsValidPosition(naLng, naLat))
                    {
                        m.ExtVehiGps.LocationData = $"{m.ExtVehiGps.Lat:f6},{m.ExtVehiGps.Lng:f6}";
                        m.ExtVehiGps.LastValidLat = m.ExtVehiGps.Lat;
                        m.ExtVehiGps.LastValidLng = m.ExtVehiGps.Lng;
                    }
                    else
                    {
                        m.ExtVehiGps.LocationData = "InValid".FindKey();
                    }

                    m.ExtVehiGps.DevTime = (model.LastStatus.LastPos.GpsTime).ToDateTime();
                    m.ExtVehiGps.GpsValid = CommonHelper.IsValidPosition(naLng, naLat);
                    // A speed of 65535 shows the invalid text; any other value is formatted with
                    // three decimals, for example 12.5 becomes 12.500km/h.
                    m.ExtVehiGps.Speed = model.LastStatus.LastPos.Speed == 65535
                        ? "InValid".FindKey()
                        : $"{model.LastStatus.LastPos.Speed:F3}km/h";
                }
            }

            double mapCenterLon = 0;
            double mapCenterLat = 0;
            // The map center is the fixed form of the position converted from millionths of a
            // degree, stored as text with six decimals.
            CommonHelper.FixGps(naLng / 1000000.0, naLat / 1000000.0, ref mapCenterLon, ref mapCenterLat);

            var module = (uint)model.module;
            // Feature flags come from bits of module. Example: 0x89 sets bits 0, 3 and 7, so
            // SupportFuelSensor and SupportTts are true and the rest are false.
            m.SupportFuelSensor = ((module >> 7) & 1) == 1 || (module & 1) == 1;
            m.SupportFuelControl = ((module >> 1) & 1) == 1;
            m.SupportElectricControl = ((module >> 2) & 1) == 1;
            m.SupportTts = ((module >> 3) & 1) == 1;
            m.SupportAiVt = ((module >> 10) & 1) == 1;

            m.nJingDu = $"{mapCenterLon:f6}";
            m.nWeiDu = $"{mapCenterLat:f6}";
            m.VehicleIcon = model.icon;
            m.DiskType = model.disk_type;
            m.IOnline = model.online;
            m.Remark = model.remark;
            m.nGroup = model.group_id;
            m.ChannelNum = model.channel_count;
            m.ChannelEnable = model.channel_enable;
            m.PrivacyChannels = model.privacy_channels;
            // Channel names come from mdvr when present; otherwise default names are generated
            // from the channel count.
            m.Channels = model.mdvr?.channel_names.ToArray() ?? model.channel_count.GetDefaultChannelNames();
            if (model.mdvr != null)
            {
                m.OndutyDriver = model.mdvr.driver_name;
                m.szTel = model.mdvr.driver_telephone;
                m.IoNames = model.mdvr.io_names.ToArray();
                // Without IO names the IO count is 0.
                m.IoNum = m.IoNames?.Length ?? 0;
                m.TempSensorNames = model.mdvr.temperature_sensor_names.ToArray();
                m.TempSensorNum = model.mdvr.temperature_sensor_names.Count;
                if (model.mdvr.humidity_sensor_names != null)
                {
                    m.HumiditySensorNames = model.mdvr.humidity_sensor_names.ToArray();
                    m.HumiditySensorNum = model.mdvr.humidity_sensor_names.Count;
                }

                m.VehicleCompany = model.mdvr.vehicle_company;
                m.VehicleBrand = model.mdvr.vehicle_band;
                m.VehicleType = model.mdvr.vehicle_type;
                m.VehicleUse = model.mdvr.vehicle_use;
                m.PlateColor = CommonHelper.GetPlateColor(model.mdvr.plate_color);
            }

            m.RelatedDevId = model.relatedDeviceIdno;
            m.LogisticsLockSn = model.logistics_lock_sn;
            m.SimCard = model.sim_card;
            m.VechileNo = model.name;
            // Only map_valid 0 shows as GPS valid; any other value shows as invalid.
            m.GPSStatu = validGps == 0 ? "GpsValid".FindKey() : "GpsInvalid".FindKey();
            m.VehicleStatus = model.device_status;
            m.IsJtDev = model.device_type.IsJtDev();
            if (model.hardwareInfo?.ObdStatus != null)
            {
                // ObdStatus 0 leaves the text empty, 1 shows the normal link text, and any other
                // value shows the abnormal one.
                m.ObdWorkStatus = model.hardwareInfo.ObdStatus == 0
                    ? string.Empty
                    : model.hardwareInfo.ObdStatus == 1 ? "Obu_LinkNormal".FindKey() : "Obu_LinkAbnormal".FindKey();
            }

            if (model.hardwareInfo?.Bsdrfposition != null)
            {
                m.Bsdrfposition = model.hardwareInfo.Bsdrfposition;
            }

            if (model.hardwareInfo?.BsdSetParamVer != null)
            {
                m.BsdSetParamVer = model.hardwareInfo.BsdSetParamVer;
            }

            if (model.hardwareInfo?.Bsdrrposition != null)
            {
                m.Bsdrrposition = model.hardwareInfo.Bsdrrposition;
            }

            // The oil flag is set only when an OilVt object has a non-empty scale.
            if (model.OilVt != null && !string.IsNullOrEmpty(model.OilVt.Scale))
            {
                m.AlreadyOilVt = true;
            }
            return m;
        }
        #endregion
    }
}
