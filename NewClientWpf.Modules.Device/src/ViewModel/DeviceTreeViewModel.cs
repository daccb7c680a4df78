/*
 * View model for the vehicle tree. It is exported through MEF, and the container builds it through
 * the importing constructor. The constructor hooks the DeviceManager singleton's loading events:
 * progress updates DownloadCount, and completion clears IsDownloading and calls StartLoadVehicles
 * on the dispatcher. GPS-source and third-party alarm events update cached VehicleNode entries
 * looked up by device id. A background DispatcherTimer, whose handler is attached here, re-reads
 * each tree vehicle's online state and icons, publishes icon changes to the map, and rewrites each
 * group's name with its online and total counts.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Apis;
using static NewClientWpf.Apis.MediaNetLIB;
using Prism.Events;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace NewClientWpf.Modules.Device.ViewModel
{

    [Export]
    public partial class DeviceTreeViewModel : ObservableBase
    {
        #region tokens


        /// <summary>
        /// Service references that InitIoc fills from the constructor arguments; the timer tick
        /// reads _eventAggregator to publish icon refreshes.
        /// </summary>
        private INetworkService _networkService;
        private IEventAggregator _eventAggregator;
        private IAppSettingService _appSettingService;
        private IJt808NetService _jt808NetService;
        private AppGlobalData _appGlobalData;

        readonly IUserLogService _userLogService;

        #endregion

        #region 车辆缓存
        /// <summary>
        /// Vehicle nodes keyed by device id, compared case-sensitively by the default comparer. The
        /// GPS-source and alarm handlers act only on ids already in this dictionary and silently
        /// ignore any other id.
        /// </summary>
        private readonly Dictionary<string, VehicleNode> vehicleCache = new Dictionary<string, VehicleNode>();
        private readonly List<string> _vehiclesInMap = new List<string>();

        /// <summary>
        /// 刷新车辆图标及在线状态
        /// </summary>
        private readonly DispatcherTimer _vehicleIconRefreshTimer;
        #endregion

        private bool _hasLoaded;

        private bool _isMapReady;

        private bool _isTreeReady;

        /// <summary>
        /// MEF resolves each parameter from its catalog. The timer and callback are set up first,
        /// then the services are stored, then commands and subscriptions are set up, and the
        /// DeviceManager events are attached last.
        /// </summary>
        [ImportingConstructor]
        public DeviceTreeViewModel(INetworkService networkService, IEventAggregator eventAggregator, IAppSettingService appSettingService, IJt808NetService jt808NetService, IUserLogService userLogService, AppGlobalData appGlobalData)
        {
            Vehicles = new ObservableCollection<DeviceNode>();
            // Stores the delegate in a static field, so it stays reachable for as long as the type
            // is loaded. Each new instance replaces the previous one's callback.
            _msgCallback = DevCtrlMsgCallback;
            // Background priority makes ticks run on the dispatcher thread after higher-priority
            // work such as input and rendering.
            _vehicleIconRefreshTimer = new DispatcherTimer(DispatcherPriority.Background);
            // With this interval, online states, icons and group counts lag real changes by up to
            // 10 seconds.
            _vehicleIconRefreshTimer.Interval = TimeSpan.FromSeconds(10);
            _vehicleIconRefreshTimer.Tick += _vehicleIconRefreshTimer_Tick;
            _userLogService = userLogService;
            _appGlobalData = appGlobalData;

            //重点功能区域
            InitIoc(networkService, eventAggregator, appSettingService, jt808NetService);
            InitCommand();
            Subscribe();
            // The view starts in the downloading state. IsDownloading is cleared only when
            // LoadVechilesCompletedEvent fires.
            IsDownloading = true;
            IsLoading = true;
            // These subscriptions let the DeviceManager singleton hold a reference to this
            // instance through its handlers for as long as they stay attached.
            DeviceManager.Instance.LoadVechilesCompletedEvent += Instance_LoadVehiclesCompletedEvent;
            DeviceManager.Instance.LoadingVechilesEvent += Instance_LoadingVechilesEvent;
            DeviceManager.Instance.GpsSourceChangedEvent += Instance_GpsSourceChangedEvent;
            DeviceManager.Instance.LoadThirdPartyDevAlarmsEvent += Instance_LoadThirdPartyDevAlarmsEvent;
        }

        /// <summary>
        /// Takes two steps for a cached vehicle. It copies IsGpsSourceChanged into
        /// IsGpsDataFromThirdParty. It then turns e.GpsStatus into a list of alarm types with
        /// CommonHelper.GetThirdPartyIvmsAlarm and records each one by its ToString name for that
        /// device id. Null arguments and unknown ids do nothing.
        /// </summary>
        private void Instance_LoadThirdPartyDevAlarmsEvent(object sender, GpsSourceChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (vehicleCache.ContainsKey(e.DevId))
            {
                vehicleCache[e.DevId].IsGpsDataFromThirdParty = e.IsGpsSourceChanged;

                var thirdPartyAlarms = CommonHelper.GetThirdPartyIvmsAlarm(e.GpsStatus);
                thirdPartyAlarms.ForEach(alarmType =>
                {
                    DeviceAlarmManager.Instance.AddOrUpdateDevAlarmStatus(e.DevId, alarmType.ToString());
                });
            }
        }

        /// <summary>
        /// Same flag update as the alarm handler, but it records no alarms.
        /// </summary>
        private void Instance_GpsSourceChangedEvent(object sender, GpsSourceChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (vehicleCache.ContainsKey(e.DevId))
            {
                vehicleCache[e.DevId].IsGpsDataFromThirdParty = e.IsGpsSourceChanged;
            }
        }

        /// <summary>
        /// The event's Count becomes the progress bar total.
        /// </summary>
        private void Instance_LoadingVechilesEvent(object sender, LoadingVechilesEventArgs e)
        {
            DownloadCount = e.Count;
        }

        /// <summary>
        /// The state change runs through DispatcherHelper.RunAsync. IsDownloading is cleared before
        /// StartLoadVehicles builds the tree.
        /// </summary>
        private void Instance_LoadVehiclesCompletedEvent(object sender, LoadVechilesCompletedEventArgs e)
        {
            CommonHelper.LogDebug("begin init device tree");
            DispatcherHelper.RunAsync(() =>
            {
                IsDownloading = false;
                StartLoadVehicles();
            });
        }

        /// <summary>
        /// Runs every 10 seconds. The first pass refreshes each vehicle node from DeviceManager and
        /// notifies the map. The second pass recomputes every group's online and total counts in
        /// its display name.
        /// </summary>
        private void _vehicleIconRefreshTimer_Tick(object sender, EventArgs e)
        {
            //刷新车辆图标
            VehicleDevices.ForEach(v =>
            {
                // Nodes whose NodeId has no device in DeviceManager are skipped; the return only
                // ends this lambda call, so it acts like continue.
                var device = DeviceManager.Instance.GetDevice(v.NodeId);
                if (device == null)
                {
                    return;
                }

                //更新车辆在线状态
                v.IsOnline = device.IOnline;

                //获取最新的图标信息
                var icon = device.IsJtDev ? GetJtVehicleNodeIcon(device) : GetVehicleNodeIcon(device);

                // The lock icon stays an empty string unless the device has a logistics lock
                // serial number, so nodes without a lock show no lock icon.
                string lockIconUrl = string.Empty;
                if (device.LogisticsLockSn.IsNotNullAndEmpty())
                {
                    lockIconUrl = VehicleStatusHelper.GetLockStatusIcon(device.nLockStatus, device.LogisticsAlarmInfo);
                }

                // Both icons are computed first and then assigned together in one UI callback.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    //显示最新的图标
                    v.NodeIcon = icon;
                    //显示对应的物流锁状态图标
                    v.LockStatusIcon = lockIconUrl;
                });

                //消息通知地图更新车辆图标
                _eventAggregator.GetEvent<RefreshVehicleIconEvent>().Publish(new RefreshVehicleIconEventParam() { Id = v.Id, VehiIcon = icon, VehiIconIndex = v.DevIcon });
            });

            //刷新当前车辆组树的统计数据
            var nodes = new List<DeviceNode>();
            VehicleGroups?.ForEach(g =>
            {
                try
                {
                    // Cleared so each group counts only the vehicles that GetTotalVehicles adds
                    // for it.
                    nodes.Clear();
                    g.GetTotalVehicles(nodes);

                    var name = g.NodeName;
                    // Strips the count suffix written by an earlier tick so counts don't pile up.
                    // For example, "Fleet A(3/10)" has "(" at index 7, so the base becomes "Fleet
                    // A". A name that itself contains "(" is also cut at its first one.
                    var p = g.NodeName.IndexOf("(", StringComparison.Ordinal);
                    if (p >= 0)
                    {
                        name = g.NodeName.Substring(0, p);
                    }

                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // Online means IsOnline == 1. For example, 4 online out of 10 vehicles
                        // gives "Fleet A(4/10)".
                        g.NodeName = string.Format("{0}({1}/{2})", name, nodes.Count(v => (v as VehicleNode).IsOnline == 1), nodes.Count());
                    });
                }
                catch
                {

                }
            });
        }

        /// <summary>
        ///  车辆集合
        /// </summary>
        public ObservableCollection<DeviceNode> Vehicles { get; set; }

        /// <summary>
        /// 树中包含的车辆
        /// </summary>
        public List<VehicleNode> VehicleDevices { get; set; }

        /// <summary>
        /// 树中的车辆分组
        /// </summary>
        public List<DeviceNode> VehicleGroups { get; set; }

        /// <summary>
        /// 当前选中车辆
        /// </summary>
        public DeviceNode CurrentSelectedDevice { get; set; }

        private bool noticeSelectDev = true;

        #region 属性

        /// <summary>
        /// The properties below store values through Set(lambda, ref field, value), which takes the
        /// property name from the lambda expression.
        /// </summary>
        private bool _showObnetraFence;

        public bool ShowObnetraFence
        {
            get { return _showObnetraFence; }
            set { this.Set(() => ShowObnetraFence, ref _showObnetraFence, value); }
        }

        private bool _isLoading;

        public bool IsLoading
        {
            get { return _isLoading; }
            set { Set(() => IsLoading, ref _isLoading, value); }
        }

        private bool _isDownloading;

        /// <summary>
        /// 车辆树是否处于加载状态
        /// </summary>
        public bool IsDownloading
        {
            get { return _isDownloading; }
            set { Set(() => IsDownloading, ref _isDownloading, value); }
        }

        private int _downloadCount;

        /// <summary>
        /// 进度条总数
        /// </summary>
        public int DownloadCount
        {
            get { return _downloadCount; }
            set { Set(() => DownloadCount, ref _downloadCount, value); }
        }
        private int _currentCount;

        /// <summary>
        /// 进度条当前数量
        /// </summary>
        public int CurrentCount
        {
            get { return _currentCount; }
            set { Set(() => CurrentCount, ref _currentCount, value); }
        }

        private int _totalCount;

        /// <summary>
        /// 车辆总数
        /// </summary>
        public int TotalCount
        {
            get { return _totalCount; }
            set { Set(() => TotalCount, ref _totalCount, value); }
        }

        private bool _addingVehicles;

        /// <summary>
        /// 是否正在批量添加车辆到监控页
        /// </summary>
        public bool AddingVehicles
        {
            get { return _addingVehicles; }
            set { Set(() => AddingVehicles, ref _addingVehicles, value); }
        }

        private bool _removingVehicles;

        /// <summary>
        /// 是否正在批量从监控页移除车辆
        /// </summary>
        public bool RemovingVehicles
        {
            get { return _removingVehicles; }
            set { Set(() => RemovingVehicles, ref _removingVehicles, value); }
        }

        #endregion

        #region 命令

        /// <summary>
        /// Command properties have private setters, so only this class can assign them. The
        /// constructor calls InitCommand before Subscribe.
        /// </summary>
        public ICommand DeviceSelectChangedCommand { get; private set; }

        public ICommand SearchVehicleCommand { get; private set; }

        public ICommand FuzzySearchCommand { get; private set; }

        public ICommand LoadedCommand { get; private set; }

        public ICommand AddToMonitorCommand { get; private set; }

        public ICommand RemoveFromMonitorCommand { get; private set; }

        public ICommand PreviewMouseRightButtonUpCommand { get; private set; }

        public ICommand KeyDownCommand { get; private set; }

        public ICommand GotFocusCommand { get; private set; }

        /// <summary>
        /// 预览设备通道
        /// </summary>
        public ICommand PreviewDeviceChannelsCommand { get; private set; }

        public ICommand NodeClickedCommand { get; private set; }

        public ICommand Jt808GetVideoFrameCommand { get; private set; }

        public ICommand ManageDriversCommand { get; private set; }

        public ICommand StartDigitalIntercomCommand { get; private set; }

        public ICommand StatisticsInfoCommand { get; private set; }

        public ICommand IssueTextCommand { get; private set; }

        public ICommand VehicleIssueTextCommand { get; private set; }

        public ICommand StartAudioCommand { get; private set; }

        public ICommand StartAllRecordCommand { get; private set; }

        public ICommand CutFuelCommand { get; private set; }

        public ICommand RecoverFuelCommand { get; private set; }

        public ICommand CutPowerCommand { get; private set; }

        public ICommand RecoverPowerCommand { get; private set; }

        public ICommand RestartDeviceCommand { get; private set; }

        public ICommand ResetDeviceCommand { get; private set; }

        public ICommand ClearMileageCommand { get; private set; }

        public ICommand ClearAlarmCommand { get; private set; }

        public ICommand SetGpsReportIntervalCommand { get; private set; }

        public ICommand SetWifiDownloadTaskCommand { get; private set; }

        public ICommand ShowDeviceInfoCommand { get; private set; }

        public ICommand AiParameterCommand { get; private set; }

        public ICommand FishBsdCalibrationCommand_f { get; private set; }

        public ICommand FishBsdCalibrationCommand_b { get; private set; }
        public ICommand FishBsdCalibrationCommand_r { get; private set; }

        public ICommand FishBsdCalibrationCommand_l { get; private set; }

        public ICommand FootPositionCalibrationCommand_lf { get; private set; }
        public ICommand FootPositionCalibrationCommand_rf { get; private set; }
        public ICommand FootPositionCalibrationCommand_lb { get; private set; }
        public ICommand FootPositionCalibrationCommand_rb { get; private set; }
        public ICommand LegsCalibrationCommand { get; private set; }
        public ICommand Calibration360Command { get; private set; }
        public ICommand DsmCalibrationCommand { get; private set; }
        public ICommand BsdCalibrationCommand_rb { get; private set; }
        public ICommand BsdCalibrationCommand_rf { get; private set; }
        public ICommand BsdCalibrationCommand_lb { get; private set; }
        public ICommand BsdCalibrationCommand_lf { get; private set; }
        public ICommand AdasCalibrationCommand { get; private set; }

        public ICommand AisleOvercrowdingCalibrationCommand { get; private set; }

        public ICommand UnlockLogisticsCommand { get; private set; }

        public ICommand ClearLogisticsCommand { get; private set; }

        public ICommand SetLogisticsPwdCommand { get; private set; }

        public ICommand SetLogisticsLocateIntervalCommand { get; private set; }

        public ICommand OfflineUpgradeCommand { get; private set; }

        public ICommand ModifySimCommand { get; private set; }

        public ICommand OnlineUpgradeCommand { get; private set; }

        public ICommand FormatHardDiskCommand { get; private set; }

        public ICommand UploadFileCommand { get; private set; }

        public ICommand BrouseDeviceFileCommand { get; private set; }

        public ICommand DriverIdentityRecognitionCommand { get; private set; }

        public ICommand BlackListManageCommand { get; private set; }

        public ICommand VehicleControlCommand { get; private set; }

        public ICommand DeviceFenceManageCommand { get; private set; }

        public ICommand ShowVehicleParamsCommand { get; private set; }

        public ICommand PreviewMainChannelCommand { get; private set; }

        public ICommand PreviewSubChannelCommand { get; private set; }

        public ICommand TransparentDataCommand { get; private set; }

        public ICommand SnapshotChannelCommand { get; private set; }

        public ICommand StartMonitorCommand { get; private set; }

        public ICommand StartRecordCommand { get; private set; }

        public ICommand SetMotionDetectCommand { get; private set; }

        public ICommand SetCoveredAreaCommand { get; private set; }

        public ICommand SendDriverFaceInfoCommand { get; private set; }

        public ICommand QueryUpgradeHistoryCommand { get; private set; }

        public ICommand FenceAreaSearchCommand { get; private set; }

        public ICommand SetCanDataReportIntervalCommand { get; private set; }

        public ICommand QueryVehicleFaultCodeCommand { get; private set; }

        public ICommand ClearVehicleFaultCodeCommand { get; private set; }

        public ICommand CalibrateOilParamsCommand { get; private set; }

        public ICommand Jt808SetJK6AAlarmParamCommand { get; private set; }

        public ICommand Jt808SetEpidemicControlParamCommand { get; private set; }

        /// <summary>
        /// 行驶记录仪参数设置
        /// </summary>
        public ICommand DrivingRecorderParamSetCommand { get; private set; }
        public ICommand QueryRecorderCollectHistoryCommand { get; private set; }

        #endregion

        #region 方法

        /// <summary>
        /// Only copies the injected services into fields, with no checks. A null argument stays
        /// null until a member uses it.
        /// </summary>
        private void InitIoc(INetworkService networkService,
                             IEventAggregator eventAggregator,
                             IAppSettingService appSettingService,
                             IJt808NetService jt808NetService)
        {
            _networkService = networkService;
            _eventAggregator = eventAggregator;
            _appSettingService = appSettingService;
            _jt808NetService = jt808NetService;
        }

        #endregion

        #region 节点预览

        /// <summary>
        /// Static, so every instance shares one callback slot. Each constructor assigns it
        /// DevCtrlMsgCallback.
        /// </summary>
        private static NetApi.FUNMCMsgCB _msgCallback;

        private bool closeShell = false;

        private readonly object vedioLockObj = new object();

        #region AVD
        private View.AiParamConfig.PlayView view;
        private DeviceModel CurrDeiveModel;

        int AVDPlayHandle;
        #endregion
        #endregion

        #region 视频相关

        /// <summary>
        /// System.Timers.Timer raises Elapsed on thread-pool threads, not on the dispatcher thread.
        /// </summary>
        private List<System.Timers.Timer> LsRecTimer = new List<System.Timers.Timer>();

        private bool m_bInputHead;

        private const int GPS_FRM_TYPE_HEAD = 1;

        #endregion

        public ICommand Jt808ManageKeywordLibCommand { get; private set; }

        public ICommand Jt808CollectTerminalInfoCommand { get; private set; }

        public ICommand Jt808CollectTerminalStateCommand { get; private set; }

        public ICommand Jt808JK6AParamSetCommand { get; private set; }

        public ICommand Jt808ViewTerminalPropertyCommand { get; private set; }

        /// <summary>
        /// 获取驾驶员信息
        /// </summary>
        public ICommand Jt808GetDriverInfoCommand { get; private set; }
        public ICommand Jt2019CheckDriverInfoCommand { get; private set; }

        public ICommand Jt808LocateDevCommand { get; private set; }

        public ICommand Jt808AVPropertyCommand { get; private set; }

        public ICommand Jt808ControlDevCommand { get; private set; }

        public ICommand Jt808TtsCommand { get; private set; }

        public ICommand Jt808AudioRecordCommand { get; private set; }

        public ICommand Jt808SetEventCommand { get; private set; }

        public ICommand Jt808QuestionCommand { get; private set; }

        public ICommand Jt808SetInfoSelectMenuCommand { get; private set; }

        public ICommand Jt808InformationCommand { get; private set; }

        public ICommand Jt808TelCallbackCommand { get; private set; }

        public ICommand Jt808SetTelBookCommand { get; private set; }

        public ICommand Jt808VehicleControlCommand { get; private set; }

        public ICommand Jt808TravelDataAcquireCommand { get; private set; }

        /// <summary>
        /// 行驶记录数据下载
        /// </summary>
        public ICommand Jt808TravelDataDownloadMenuCommand { get; private set; }

        /// <summary>
        /// 临时位置跟踪控制
        /// </summary>
        public ICommand Jt808TempTrackCommand { get; private set; }

        /// <summary>
        /// 参数设置
        /// </summary>
        public ICommand Jt808ParamSetCommand { get; private set; }

        /// <summary>
        /// 透传数据下发
        /// </summary>
        public ICommand Jt808DownlinkDataCommand { get; private set; }

        /// <summary>
        /// jt808摄像头立即拍照
        /// </summary>
        public ICommand Jt808SnapshotCommand { get; private set; }

        /// <summary>
        /// 平台RSA密钥
        /// </summary>
        public ICommand Jt808PlatformRsaKeyCommand { get; private set; }

        /// <summary>
        /// 设置区域与路段
        /// </summary>
        public ICommand Jt808SetAreaLineCommand { get; private set; }

        /// <summary>
        /// 查询区域与路段
        /// </summary>
        public ICommand Jt808QueryAreaLineCommand { get; private set; }
        /// <summary>
        /// 删除区域路段数据
        /// </summary>
        public ICommand Jt808DelAreaLineCommand { get; private set; }
        /// <summary>
        /// 存储多媒体数据检索
        /// </summary>
        public ICommand Jt808StorageMediaCommand { get; private set; }

        /// <summary>
        /// 链路检测命令
        /// </summary>
        public ICommand Jt808LinkDetectionCommand { get; private set; }

        /// <summary>
        /// 更新驾驶员肖像命令
        /// </summary>
        public ICommand Jt808UpdatePortraitCommand { get; private set; }

        /// <summary>
        /// 更新驾驶员驾驶证照片命令
        /// </summary>
        public ICommand Jt808UpdateDriverLicenseCommand { get; private set; }

        /// <summary>
        /// 下发报警语音播报命令
        /// </summary>
        public ICommand Jt808SendAlarmTtsCommand { get; private set; }
        #region 方法

        #region 视频

        private bool IsOPenAllRec = false;

        /// <summary>
        /// Depth-first search for the channel whose NodeId equals data.DevId and whose ChannelIndex
        /// equals data.ChIndex. The match is returned through destionNode, and the loop stops at
        /// the first hit. A ChannelNode that doesn't match ends that branch without visiting its
        /// children. Callers should pass destionNode as null, because the loop tests it for
        /// non-null and would otherwise stop after the first child. If nothing matches, destionNode
        /// is left unchanged.
        /// </summary>
        private void GetChannelNode(DeviceNode dev, RecordAlarmLinkEventParam data, ref ChannelNode destionNode)
        {
            if (dev is ChannelNode channel)
            {
                if (channel.NodeId.Equals(data.DevId) && channel.ChannelIndex == data.ChIndex)
                {
                    destionNode = channel;
                    return;
                }
            }
            else
            {
                foreach (DeviceNode d in dev.ChildNodes)
                {
                    GetChannelNode(d, data, ref destionNode);
                    if (destionNode != null)
                    {
                        return;
                    }
                }
            }
        }

        private int PlayHandle = 0;

        private bool hasShowBsd;

        private readonly List<FUNRealMsgCB> lsRealMsg = new List<FUNRealMsgCB>();

        private readonly List<FUNRecMsgCB> lsfUNRecMsgCB = new List<FUNRecMsgCB>();

        private List<Window> lsWin = new List<Window>();

        #endregion

        #region 回放并导出视频
        /// <summary>
        /// BlockingCollection makes adding and taking entries safe across threads.
        /// </summary>
        private BlockingCollection<string> LsDevId_ChannelIndex = new BlockingCollection<string>();
        #endregion
        #endregion

        /// <summary>
        /// One root node per view model instance, created when the instance is constructed.
        /// </summary>
        private RootNode Root = new RootNode();
    }
}
