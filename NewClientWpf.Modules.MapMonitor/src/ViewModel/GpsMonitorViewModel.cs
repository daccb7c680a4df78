/*
 * Keeps a grid of monitored vehicles, aggregate counts for them, and their map markers up to date
 * through Prism events. Devices enter through AddVehiclesToMonitorEvent: OnAddDevices builds rows
 * under the static Locker and hands them to the UI thread. They leave through
 * RemoveVehiclesFromMonitorEvent. Once LoadedCommand has run, a GPS timer recounts the statistics
 * and republishes a map update for every online device. A background loop drains a queue that
 * holds GPS reports for the selected device only. Detailed-address lookups are registered with
 * PositionManager and expired by a 30-second timer; ClosingShellEvent stops both timers and ends
 * the loop.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;


namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    using Infrastructure;
    using Infrastructure.CommonStructs;
    using Infrastructure.Interfaces;
    using Microsoft.Win32;
    using Model;
    using Model.VehicleState;
    using NetworkCommonLib.Models;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Mef.Modularity;
    using PubStubEvents;
    using Service;
    using Util;
    using Util.Extensions;
    using Data;
    using Apis;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Timers;

    /// <summary>
    /// Exported through MEF and built by the importing constructor.
    /// </summary>
    [Export]
    public class GpsMonitorViewModel : ObservableBase
    {
        #region Ctor

        private IEventAggregator _eventAggregator;
        private IAppSettingService _appSettingService;
        private AppGlobalData _appGlobalData;

        /// <summary>
        /// Maps VehicleNode.Id to the row shown in GpsDevices; it prevents duplicate rows and finds
        /// the row to remove. OnUpdateDevOnMap indexes it by DeviceModel.nID, so a row must exist
        /// under that key.
        /// </summary>
        private readonly Dictionary<int, VehicleStateViewModel> _monitorDict = new Dictionary<int, VehicleStateViewModel>();

        private readonly ConcurrentDictionary<string, bool> _devGpsState = new ConcurrentDictionary<string, bool>();
        /// <summary>
        /// Holds device ids whose GPS changed. OnGpsUpdated fills it only for the selected,
        /// monitored device, and RefreshDevOnMap drains it one id per pass.
        /// </summary>
        private readonly ConcurrentQueue<string> _devGpsUpdateQueue = new ConcurrentQueue<string>();
        /// <summary>
        /// Device ids (VehicleNode.DevId) currently monitored. OnUpdateDevOnMap and OnGpsUpdated
        /// ignore ids not in this list, and each lookup is a linear scan.
        /// </summary>
        private readonly List<string> _devMonitorBag = new List<string>();

        /// <summary>
        /// Static, so every instance shares it. It serializes add, remove, export and the timer
        /// recount over the device collections.
        /// </summary>
        private static readonly object Locker = new object();
        /// <summary>
        /// Set by SetMonitorVehicleEvent; only this device gets SelectCenter, PTZ status
        /// notifications and queued GPS refreshes.
        /// </summary>
        private string _curMonitorDevId;
        /// <summary>
        /// Set on ClosingShellEvent; RefreshDevOnMap checks it once per 20 ms pass and stops.
        /// </summary>
        private bool _hasExit = false;
        /// <summary>
        /// 0 until LoadedCommand first starts the refresh loop, then 1, switched with
        /// Interlocked.CompareExchange.
        /// </summary>
        private int _refreshLoopStarted;

        /// <summary>
        /// Neither timer sets a SynchronizingObject, so Elapsed runs on thread-pool threads, not
        /// the UI thread.
        /// </summary>
        private readonly System.Timers.Timer _gpsTimer = new System.Timers.Timer();
        private readonly System.Timers.Timer _geoDecodingTimer = new System.Timers.Timer();

        /// <summary>
        /// Every VehicleNode added and not yet removed. It is the source of the online and offline
        /// counts in add and remove, and of the VehicleNode passed to GetUpdateVehicleParam;
        /// Contains and Remove use VehicleNode's equality.
        /// </summary>
        private List<VehicleNode> lsVehicleNodes = new List<VehicleNode>();

        /// <summary>
        /// Rows with an active detailed-address lookup, keyed by DevId; entries leave on a second
        /// toggle, on expiry, or on device removal.
        /// </summary>
        private readonly ConcurrentDictionary<String, VehicleStateViewModel> _geoDecodingVehicles = new ConcurrentDictionary<string, VehicleStateViewModel>();

        [ImportingConstructor]
        public GpsMonitorViewModel(INetworkService networkService, IEventAggregator eventAggregator, IAppSettingService appSettingService, AppGlobalData appGlobalData)
        {
            // The services are stored before InitGpsTimer runs, because it reads the interval from
            // _appSettingService.
            _eventAggregator = eventAggregator;
            _appSettingService = appSettingService;
            _appGlobalData = appGlobalData;
            GpsDevices = new ObservableCollection<VehicleStateViewModel>();
            StatisticsInfo = new DeviceStatisticsModel();
            InitCommand();
            InitGpsTimer();
            // Subscriptions come last, so an event arriving early finds the collections, commands
            // and timers already built.
            Subscribe();
        }
        #endregion

        #region Properties
        public ObservableCollection<VehicleStateViewModel> GpsDevices { get; set; }
        public DeviceStatisticsModel StatisticsInfo { get; }
        #endregion

        #region Commands
        public ICommand LoadedCommand { get; private set; }
        public ICommand UnloadedCommand { get; private set; }
        public ICommand ShowVehicleCommand { get; private set; }
        public ICommand ExportCommand { get; private set; }
        public ICommand GetLocationDetailCommand { get; private set; }
        public ICommand PreviewMouseLeftButtonDownCommand { get; private set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads CONFIG/GPS_UPDATE_TIME in milliseconds (default 5000); Convert.ToInt32 throws on a
        /// non-numeric setting. The timers are only configured here and start in LoadedCommand.
        /// </summary>
        private void InitGpsTimer()
        {
            //gps timer
            int interval = Convert.ToInt32(_appSettingService.GetAppSetting("CONFIG", "GPS_UPDATE_TIME", 5000.ToString()));
            _gpsTimer.Interval = interval;
            _gpsTimer.Elapsed += _gpsTimer_Elapsed;
            //位置定时替换
            _geoDecodingTimer.Interval = 30 * 1000;
            // The address timer ticks every 30 seconds and expires lookups older than
            // GeoDecodingDuration minutes.
            _geoDecodingTimer.Elapsed += _geoDecodingTimer_Elapsed;
        }

        /// <summary>
        /// Ends detailed-address lookups in two cases. A row whose FirstTime is already
        /// DateTime.MinValue is dropped at once. Any other row is dropped once it is at least
        /// GeoDecodingDuration minutes old: with 10 minutes and a start at 10:00, a tick at
        /// 10:09:40 (9.67 min) keeps it and a tick at 10:10:10 drops it. Dropping resets the row's
        /// flags through DispatcherHelper and unregisters its nId from PositionManager.
        /// </summary>
        private void _geoDecodingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The dictionary is locked only here, so overlapping ticks cannot work through the
            // same entries at once.
            lock (_geoDecodingVehicles)
            {
                // ConcurrentDictionary.Values returns a snapshot, so removing entries inside the
                // loop does not break the enumeration.
                foreach (var v in _geoDecodingVehicles.Values)
                {
                    if (v.FirstTime == DateTime.MinValue)
                    {
                        _geoDecodingVehicles.TryRemove(v.DevId, out var _);
                        DispatcherHelper.Run(() =>
                        {
                            v.HasGetDetailAddr = false;
                            v.FirstTime = DateTime.MinValue;
                        });

                        PositionManager.Instance.UnRegister(v.nId);
                        continue;
                    }

                    // Lookups younger than the configured duration stay registered, and each new
                    // GPS report re-registers them in OnGpsUpdated.
                    if ((DateTime.Now - v.FirstTime).TotalMinutes < _appGlobalData.GeoDecodingDuration)
                        continue;

                    _geoDecodingVehicles.TryRemove(v.DevId, out var _);
                    DispatcherHelper.Run(() =>
                    {
                        v.HasGetDetailAddr = false;
                        v.FirstTime = DateTime.MinValue;
                    });
                    PositionManager.Instance.UnRegister(v.nId);
                }
            }
        }

        /// <summary>
        /// Recounts the statistics on each tick. TryEnter drops the tick rather than waiting when
        /// Locker is held by add, remove, export or a slower earlier tick.
        /// </summary>
        private void _gpsTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!Monitor.TryEnter(Locker))
            {
                return;
            }
            try
            {
                // With no rows there is nothing to count; return still passes through finally,
                // which releases Locker.
                if (GpsDevices.Count == 0)
                {
                    return;
                }
                RefreshVehicleStatistics();
            }
            catch (Exception exception)
            {
                // Logs the full stack trace so the timer keeps ticking after a failure.
                CommonHelper.LogDebug(exception.Message + ":" + exception.StackTrace);
            }
            finally
            {
                Monitor.Exit(Locker);
            }
        }
        private void InitCommand()
        {
            // Each load starts both timers; Start on a timer that is already running leaves it
            // running. UnloadedCommand does nothing, so they keep running until ClosingShellEvent.
            LoadedCommand = new DelegateCommand(() =>
            {
                _gpsTimer.Start();
                _geoDecodingTimer.Start();
                // The map refresh loop is started on the first load only and runs until shutdown,
                // so later loads reuse the same loop.
                if (Interlocked.CompareExchange(ref _refreshLoopStarted, 1, 0) == 0)
                    Task.Factory.StartNew(RefreshDevOnMap);
            });
            UnloadedCommand = new DelegateCommand(() =>
            {
            });
            ShowVehicleCommand = new DelegateCommand<VehicleStateViewModel>(OnShowVehicle);
            GetLocationDetailCommand = new DelegateCommand<VehicleStateViewModel>(OnGetLocationDetail);
            ExportCommand = new DelegateCommand(OnExport);
            // Takes the raw mouse event and resolves the clicked grid row in
            // OnPreviewMouseLeftButtonDown.
            PreviewMouseLeftButtonDownCommand = new DelegateCommand<System.Windows.Input.MouseButtonEventArgs>(OnPreviewMouseLeftButtonDown);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        /// <summary>
        /// Copies speed, location and GPS time from the grid row onto the shared DeviceModel, then
        /// publishes that model, so other holders of the same DeviceModel also see the new values.
        /// </summary>
        private void NotifyPtzUpdateVehicleStatus(VehicleStateViewModel dev, DeviceModel vehicle)
        {
            vehicle.Spd = dev.VehicleSpeed;
            vehicle.Location = dev.Location;
            vehicle.TimeGPS = dev.GpsTime;
            _eventAggregator.GetEvent<RefreshPTZVehicleStatusEvent>().Publish(vehicle);
        }

        private void Subscribe()
        {
            // The event carries seconds and the timer takes milliseconds, so an interval of 10
            // becomes 10000.
            _eventAggregator.GetEvent<ResetVehicleStatusRefreshIntervalEvent>().Subscribe(
                interval =>
                {
                    _gpsTimer.Interval = interval * 1000;
                });
            // Adding runs on a background thread because OnAddDevices does its own work off the
            // UI. Removing runs on the UI thread because OnRemoveDevices changes GpsDevices
            // directly.
            _eventAggregator.GetEvent<AddVehiclesToMonitorEvent>().Subscribe(OnAddDevices, ThreadOption.BackgroundThread, true);
            _eventAggregator.GetEvent<RemoveVehiclesFromMonitorEvent>().Subscribe(OnRemoveDevices, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<SetMonitorVehicleEvent>().Subscribe(p =>
            {
                _curMonitorDevId = p;
            }, true);
            // Handled on the publisher thread, so both timers are stopped and the add and remove
            // handlers detached before the shell finishes closing.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe((p) =>
            {
                _hasExit = true;
                _gpsTimer.Enabled = false;
                _gpsTimer?.Stop();
                _geoDecodingTimer.Enabled = false;
                _geoDecodingTimer.Stop();
                _eventAggregator.GetEvent<AddVehiclesToMonitorEvent>().Unsubscribe(OnAddDevices);
                _eventAggregator.GetEvent<RemoveVehiclesFromMonitorEvent>().Unsubscribe(OnRemoveDevices);
            }, ThreadOption.PublisherThread, true);
            // Forwards pushed locations to VehicleLocateManager; null payloads are ignored.
            _eventAggregator.GetEvent<UpdateVehicleLocationEvent>().Subscribe(p =>
            {
                if (p == null) return;
                VehicleLocateManager.Instance.AddOrUpdate(p.Id, p.Location);
            }, ThreadOption.BackgroundThread, true);
            // Runs on the reporting thread. OnGpsUpdated only enqueues an id or schedules a task,
            // so the reporter is not held up by map work.
            _eventAggregator.GetEvent<ReportGpsUpdatedEvent>().Subscribe(OnGpsUpdated, ThreadOption.PublisherThread);
            _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Subscribe(OnlineStateChanged, ThreadOption.BackgroundThread);
            _eventAggregator.GetEvent<UpdateVehicleImmediatelyEvent>().Subscribe(OnUpdateVehicleImmediately, ThreadOption.BackgroundThread);
        }

        /// <summary>
        /// Only the selected device is refreshed, and the refresh runs on a pool task so the event
        /// thread is not blocked.
        /// </summary>
        private void OnUpdateVehicleImmediately(string devId)
        {
            if (_curMonitorDevId != devId) return;
            Task.Run(() =>
            {
                OnUpdateDevOnMap(devId);
            });
        }

        /// <summary>
        /// Only devices that went offline and are monitored get an immediate map update; devices
        /// coming online wait for the next timer tick.
        /// </summary>
        private void OnlineStateChanged(List<VehicleOnlineParam> devs)
        {
            if (devs == null) return;
            var offlines = devs.Where(s => !s.Online);
            if (offlines == null) return;
            offlines.ToList().ForEach(d =>
            {
                if (_devMonitorBag.Contains(d.DevId))
                {
                    OnUpdateDevOnMap(d.DevId);
                }
            });
        }
        /// <summary>
        /// Runs on its own task for the life of the shell and takes at most one id per pass. It
        /// sleeps 20 ms after every pass, even a busy one, so five queued ids need about 100 ms to
        /// clear.
        /// </summary>
        private void RefreshDevOnMap()
        {
            while (!_hasExit)
            {
                if (_devGpsUpdateQueue.TryDequeue(out var devId))
                {
                    OnUpdateDevOnMap(devId);
                }
                System.Threading.Thread.Sleep(20);
            }
        }
        #region 刷新统计信息
        /// <summary>
        /// Failures are logged here with the message only and swallowed, so the timer's own catch
        /// never sees them.
        /// </summary>
        private void RefreshVehicleStatistics()
        {
            try
            {
                GetVehicleState(StatisticsInfo);
            }
            catch (Exception exception)
            {
                CommonHelper.LogDebug(exception.Message);
            }
        }
        /// <summary>
        /// Counts alarm, GPS-invalid and stop states over the online rows. Each online row also
        /// gets its map marker republished, which makes the timer the periodic refresh for all
        /// online devices. Rows with no DeviceModel, or not online, add to no counter and end up in
        /// the offline figure.
        /// </summary>
        private void GetVehicleState(DeviceStatisticsModel model)
        {
            int alarm = 0;  //报警
            int stopAccOn = 0;  //停止acc开
            int stopAccOff = 0;  //停止acc关
            int gpsInvalid = 0;  //gps无效
            int online = 0; //在线
            // Works on a copy, so UI-thread changes to GpsDevices during the scan do not break the
            // enumeration.
            var gpss = this.GpsDevices.ToList();
            gpss.ForEach(
                            gps =>
                            {
                                var dev = DeviceManager.Instance.GetDevice(gps.DevId);
                                if (dev == null) return;
                                if (dev.IOnline == 1)
                                {
                                    online++;
                                    OnUpdateDevOnMap(gps.DevId);
                                    if (dev.IsJtDev || dev.DevType == DeviceNodeType.JtPt)
                                    {
                                        // JT and JtPt devices land in exactly one bucket: an alarm
                                        // ends the check, otherwise VehicleFlag 2, 3 or 4 picks
                                        // gpsInvalid, stopAccOn or stopAccOff, and any other flag
                                        // adds only to online.
                                        if (!string.IsNullOrEmpty(DeviceAlarmManager.Instance.GetJtVehicleAlarmInfo(dev.DevID)))
                                        {
                                            alarm++;
                                            return;
                                        }
                                        var status = JtVehicleStateManager.Instance.GetStatus(dev.DevID);
                                        if (status == null) return;
                                        
                                        if (status.VehicleFlag == 2)
                                        {
                                            gpsInvalid++;
                                            return;
                                        }
                                        if (status.VehicleFlag == 3)
                                        {
                                            stopAccOn++;
                                            return;
                                        }
                                        if (status.VehicleFlag == 4)
                                        {
                                            stopAccOff++;
                                            return;
                                        }
                                    }
                                    else if (dev.IsTboxDev())
                                    {
                                        // Tbox devices are checked only for alarm text and never
                                        // reach the stop or GPS counters.
                                        if (!string.IsNullOrEmpty(dev.ExtVehiGps.AlarmInfo))
                                        {
                                            alarm++;
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        var status = DeviceManager.Instance.GetStatus(gps.DevId);
                                        if (status == null) return;
                                        if (!string.IsNullOrEmpty(DeviceAlarmManager.Instance.GetVehicleAlarmInfo(status, dev)))
                                        {
                                            alarm++;
                                        }                                       
                                        // Normal devices do not return after an alarm, so one
                                        // device can count as alarm and also in one state bucket.
                                        StastisticNormalDev(status, ref stopAccOn, ref stopAccOff, ref gpsInvalid);
                                    }
                                }
                            }
            );

            // Written on the UI thread because the model is bound. OfflineNum is total minus
            // online: 12 rows with 9 online gives 3.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                model.OnlineNum = online;
                model.TotalNum = this.GpsDevices.Count;
                model.OfflineNum = model.TotalNum - online;
                model.AlarmNum = alarm;
                model.GpsInvalidNum = gpsInvalid;
                model.SleepNum = stopAccOn;
                model.StopWorkNum = stopAccOff;
            });
        }

        /// <summary>
        /// Classifies a normal device from its raw status word. With valid GPS, bit 13 of
        /// uiStatus[0] marks parked and bit 1 marks ACC on: 0x2002 is parked with ACC on, 0x2000
        /// counts as stopAccOff, and 0x0002 counts nowhere. Invalid GPS counts only as gpsInvalid.
        /// </summary>
        private static void StastisticNormalDev(VehicleStateModel status,
            ref int stopAccOn,
            ref int stopAccOff, ref int gpsInvalid)
        {
            if (CommonHelper.IsValidGps(status))
            {
                var isPark = (status.uiStatus[0] >> 13 & 0x01) == 0x01;
                //设备停止 
                if (isPark)
                {
                    var hasAccOn = (status.uiStatus[0] >> 1 & 0x01) > 0;
                    //acc状态
                    if (hasAccOn)
                    {
                        // A parked device with ACC on counts only after its park time exceeds the
                        // configured parking time; a shorter stop is not counted.
                        if (status.nParkTime > AppHelper.Instance.GetParkingTime())
                        {
                            stopAccOn++;// 停止Acc开启
                        }
                    }
                    else
                    {
                        stopAccOff++; //acc关闭
                    }
                }
            }
            else
            {
                gpsInvalid++;
            }

        }
        #endregion

        /// <summary>
        /// Copies every row into a DataTable while holding Locker, so add and remove cannot change
        /// GpsDevices mid-copy. It releases Locker on both exits before publishing ExportDataEvent
        /// on the UI thread. The file name is the table name plus a yyyyMMddHHmmss timestamp.
        /// </summary>
        private void OnExport()
        {
            Monitor.Enter(Locker);
            if (!GpsDevices.Any())
            {
                Monitor.Exit(Locker);
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }
            // Column order must match the row indexes 0 to 7 filled below.
            DataTable dt = new DataTable(ResourceHelper.FindKey("MonitorGpsHeader"));
            dt.Columns.AddRange(new DataColumn[]
            {
                new DataColumn(ResourceHelper.FindKey("GpsMonitorDevHeader")),
                new DataColumn(ResourceHelper.FindKey("GpsMonitorTimeHeader")),
                new DataColumn(ResourceHelper.FindKey("GpsMonitorLocationHeader")), 
                new DataColumn(ResourceHelper.FindKey("GpsMonitorSpeedHeader")),
                new DataColumn(ResourceHelper.FindKey("GpsMonitorAlarmHeader")),
                new DataColumn(ResourceHelper.FindKey("GpsMonitorStateHeader")), 
                new DataColumn(ResourceHelper.FindKey("GpsMonitorMileHeader")),
                new DataColumn(ResourceHelper.FindKey("GpsMonitorRemark"))
            });
            for (var index = 0; index < this.GpsDevices.Count; index++)
            {
                var row = dt.NewRow();
                row[0] = this.GpsDevices[index].DevName;
                row[1] = this.GpsDevices[index].GpsTime;
                row[2] = this.GpsDevices[index].Location;
                row[3] = this.GpsDevices[index].VehicleSpeed;
                row[4] = this.GpsDevices[index].Alarm;
                row[5] = this.GpsDevices[index].GpsStatus;
                row[6] = this.GpsDevices[index].Mileage ;
                row[7] = this.GpsDevices[index].OtherInfo;
                dt.Rows.Add(row);
            }
            Monitor.Exit(Locker);
            var exportModel = new ExportModel { FileName = $"{dt.TableName}_{DateTime.Now:yyyyMMddHHmmss}", Data = dt };
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
            });
        }

        /// <summary>
        /// Toggles the detailed-address lookup for a row. It needs the config.limitMapApiRequest
        /// permission and a valid position, and ignores the click otherwise. A second click on an
        /// active row unregisters it and clears its flags. A first click records FirstTime, which
        /// starts the expiry clock, and registers the position with PositionManager.
        /// </summary>
        private void OnGetLocationDetail(VehicleStateViewModel model)
        {
            if (model == null) return;
            if (!UserPrivilegeManager.Instance.HasXmlPermission("config.limitMapApiRequest"))
            {
                return;
            }
            if (!CommonHelper.IsValidPosition(model.Longitude, model.Latitude))
                return;
            if (model.HasGetDetailAddr)
            {
                model.HasGetDetailAddr = false;
                model.FirstTime = DateTime.MinValue;
                PositionManager.Instance.UnRegister(model.nId);
                _geoDecodingVehicles.TryRemove(model.DevId, out var _);
                return;
            }
            model.HasGetDetailAddr = true;

            model.FirstTime = DateTime.Now;
            // TryAdd leaves an existing entry for the same DevId unchanged.
            _geoDecodingVehicles.TryAdd(model.DevId, model);// 定位详细地址

            // Stored coordinates are scaled down by 1,000,000 here, passed through
            // GeoDecodeFixGps, which writes back into the same variables, then sent as six-decimal
            // strings.
            double dLat = model.Latitude / 1000000;
            double dLon = model.Longitude / 1000000;
            CommonHelper.GeoDecodeFixGps(dLon, dLat, ref dLon, ref dLat);
            PositionParam param = new PositionParam
            {
                DevId = model.DevId,
                Id = model.nId,
                Latitude = $"{dLat:F6}",
                Longitude = $"{dLon:F6}",
                ShouldProcessThisRequest = true
            };
            PositionManager.Instance.Register(param);
        }

        /// <summary>
        /// Walks up the visual tree from the clicked element to its DataGridRow; clicks on headers
        /// or empty space find no row and do nothing.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            var senderrow = VisualElementHelper.VisualUpwardSearch<System.Windows.Controls.DataGridRow>(e.OriginalSource as System.Windows.DependencyObject) as System.Windows.Controls.DataGridRow;
            if (senderrow?.DataContext == null) return;
            if (senderrow.DataContext is VehicleStateViewModel model)
            {
                OnShowVehicle(model); 
            }
        }
        /// <summary>
        /// Has two independent effects. The selected, monitored device is queued for the refresh
        /// loop. Any device with an active address lookup is re-registered with its current
        /// coordinates, so the address follows the vehicle until the lookup expires.
        /// </summary>
        private void OnGpsUpdated(string devId)
        {
            if (_curMonitorDevId == devId && _devMonitorBag.Contains(devId))
            {
                _devGpsUpdateQueue.Enqueue(devId);
            }
            if (_geoDecodingVehicles.TryGetValue(devId, out var v))
            {
                Task.Run(() =>
                {
                    double dLat = v.Latitude / 1000000;
                    double dLon = v.Longitude / 1000000;
                    CommonHelper.GeoDecodeFixGps(dLon, dLat, ref dLon, ref dLat);
                    PositionParam param = new PositionParam
                    {
                        DevId = v.DevId,
                        Id = v.nId,
                        Latitude = $"{dLat:F6}",
                        Longitude = $"{dLon:F6}",
                        ShouldProcessThisRequest = true
                    };
                    PositionManager.Instance.Register(param);
                });
            }
        }

        /// <summary>
        /// Publishes one map update for a monitored device, choosing its state source by device
        /// family. JT and JtPt devices use JtVehicleStateManager. Tbox devices publish
        /// unconditionally, without a position check or SelectCenter. Other devices use
        /// DeviceManager status plus their VehicleNode. JT and other devices publish only when the
        /// current or last valid position is usable, and the selected device also gets a PTZ status
        /// notification and SelectCenter.
        /// </summary>
        private void OnUpdateDevOnMap(string devId)
        {
            if (!_devMonitorBag.Contains(devId))
            {
                return;
            }
            var dev = DeviceManager.Instance.GetDevice(devId);
            if (dev == null) return;
            var isCurrentDev = devId == _curMonitorDevId;
            if (dev.IsJtDev || dev.DevType == DeviceNodeType.JtPt)
            {
                var host = JtVehicleStateManager.Instance.GetStatus(devId);
                if (host == null) return;
                if (_curMonitorDevId == devId)
                    NotifyPtzUpdateVehicleStatus(this._monitorDict[dev.nID], dev);
                if (CommonHelper.IsValidPosition(host.Longitude, host.Latitude) ||
                    CommonHelper.IsValidPosition(host.LastValidLongitude, host.LastValidLatitude))
                {
                    var jsonObj = DeviceManager.Instance.GetJtUpdateVehicleParam(host);
                    jsonObj.SelectCenter = isCurrentDev;
                    _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(jsonObj);
                }
            }
            else
            {
                if (dev.IsTboxDev())
                {
                    if (_curMonitorDevId == devId)
                        NotifyPtzUpdateVehicleStatus(this._monitorDict[dev.nID], dev);
                    UpdateVehicleJsonParam jsonObj = DeviceManager.Instance.GetExtUpdateVehicleParam(dev);
                    _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(jsonObj);
                    return;
                }
                var status = DeviceManager.Instance.GetStatus(devId);
                if (status == null) return;
                if (_curMonitorDevId == devId)
                    NotifyPtzUpdateVehicleStatus(this._monitorDict[dev.nID], dev);
                if (CommonHelper.IsValidPosition(status.Longitude, status.Latitude) ||
                    CommonHelper.IsValidPosition(status.LastValidLongitude, status.LastValidLatitude))
                {
                    // Falls back to null when the device has no VehicleNode in lsVehicleNodes, and
                    // passes that on to GetUpdateVehicleParam.
                    VehicleNode vehicleNode = lsVehicleNodes.FirstOrDefault(x => x.DevId == devId);
                    var jsonObj = DeviceManager.Instance.GetUpdateVehicleParam(status, vehicleNode);
                    jsonObj.SelectCenter = isCurrentDev;
                    _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(jsonObj);
                }
            }
        }

        /// <summary>
        /// Publishes the device name, not the id, to SearchVehicleEvent.
        /// </summary>
        private void OnShowVehicle(VehicleStateViewModel selectItem)
        {
            if (selectItem == null) return;
            var dev = DeviceManager.Instance.GetDevice(selectItem.DevId);
            if (dev == null) return;
            _eventAggregator.GetEvent<SearchVehicleEvent>().Publish(dev.DevName);
        }

        /// <summary>
        /// Builds rows off the UI thread under Locker and adds them to GpsDevices in one UI-thread
        /// batch. A node already in lsVehicleNodes is not listed twice, and a node whose Id already
        /// has a row gets no new row. The counts set here come from VehicleNode.IsOnline, and the
        /// next timer tick replaces them with counts from DeviceModel.
        /// </summary>
        private async void OnAddDevices(List<VehicleNode> nodes)
        {
            try
            {
                CommonHelper.Info("***************gps monitor add**************");
                var addItems = new List<VehicleStateViewModel>();
                await Task.Run(() =>
                {
                    lock (Locker)
                    {
                    foreach (VehicleNode item in nodes)
                    {
                        if (!lsVehicleNodes.Contains(item))
                        {
                            lsVehicleNodes.Add(item);
                        }
                    }
                    var onlineCount = lsVehicleNodes.Count(n => n.IsOnline == 1);
                    var offLineCount = lsVehicleNodes.Count - onlineCount;
                    StatisticsInfo.TotalNum = lsVehicleNodes.Count > 0 ? lsVehicleNodes.Count : 0;
                    StatisticsInfo.OnlineNum = onlineCount > 0 ? onlineCount : 0;
                    StatisticsInfo.OfflineNum = offLineCount > 0 ? offLineCount : 0;
                    // The monitor bag uses node.DevId, while the device lookup and the row's DevId
                    // use node.NodeId.
                    nodes.ForEach(node =>
                    {
                        // The device id is added to the bag only once, so a single removal takes
                        // it out.
                        if (!_devMonitorBag.Contains(node.DevId))
                            _devMonitorBag.Add(node.DevId);
                        // Returns before building a row; the bag entry above is already in place.
                        if (_monitorDict.ContainsKey(node.Id)) return;
                        var dev = DeviceManager.Instance.GetDevice(node.NodeId);
                        // A node with no DeviceModel is monitored but never gets a row.
                        if (dev == null) return;
                        var item = new VehicleStateViewModel
                        {
                            DevName = dev.DevName,
                            DevId = node.NodeId,
                            Online = dev.IOnline == 1
                        };
                        item.VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(dev.IOnline == 1 ? (int)VehicleStatus.DriverActive : (int)VehicleStatus.Offline);
                        var speedunit = CommonHelper.GetAppSpeedUnit(); //app速度单位
                        // JT rows load from JtVehicleStateManager and Tbox rows from the
                        // DeviceModel. Other rows load from DeviceManager status, and speed and
                        // mileage are formatted in the app's unit unless GpsTime equals
                        // INVALID_GPS_TIME1.
                        if (node.IsJtDev)
                        {
                            var jtstatus = JtVehicleStateManager.Instance.GetStatus(node.NodeId);
                            if (jtstatus != null)
                            {
                                item.Load(jtstatus, dev);
                            }
                        }
                        else
                        {
                            if (CommonHelper.IsTboxDev(node.DevType))
                            {
                                item.Load(dev);
                            }
                            else
                            {
                                var state = DeviceManager.Instance.GetStatus(node.NodeId);
                                if (state != null)
                                {
                                    item.Load(state, dev);
                                    if (!state.GpsTime.Equals(ConstDef.INVALID_GPS_TIME1))
                                    {
                                        item.VehicleSpeed = CommonHelper.GetSpeedWithUnitAndDirection(state.Speed, speedunit, state.Direction);
                                        item.Mileage = CommonHelper.GetMileageWithUnit(state.LiCheng, speedunit);
                                    }
                                }
                                // Strips leading and trailing commas; a null OtherInfo stays null.
                                item.OtherInfo = item.OtherInfo?.Trim(',');
                            }
                        }
                        addItems.Add(item);
                        // The row enters _monitorDict inside the lock but reaches GpsDevices later
                        // on the UI thread, so for a short time it is indexed but not yet shown.
                        _monitorDict.Add(node.Id, item);
                    });
                    }
                });
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    this.GpsDevices.AddRange(addItems);
                });
                CommonHelper.Info("***************end gps monitor add**************");
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug(e.Message);
            }
        }
        /// <summary>
        /// Runs on the UI thread under Locker. When the node count equals the row count, all state
        /// is cleared without comparing ids, including the selected device. Otherwise each node is
        /// removed by id. Counts are then recomputed from lsVehicleNodes and zeroed when no rows
        /// remain, and the node ids go to the map for deletion.
        /// </summary>
        private void OnRemoveDevices(List<VehicleNode> devNodes)
        {
            try
            {
                Monitor.Enter(Locker);
                if (devNodes.Count == this.GpsDevices.Count)
                {
                    _devMonitorBag.Clear();
                    this.GpsDevices.Clear();
                    _monitorDict.Clear();
                    lsVehicleNodes.Clear();
                    _geoDecodingVehicles.Clear();
                    _curMonitorDevId = string.Empty;
                }
                else
                {
                    devNodes.ForEach(node =>
                    {
                        // The id leaves the bag even when the node never had a row.
                        _devMonitorBag.Remove(node.DevId);
                        if (!_monitorDict.ContainsKey(node.Id)) return;
                        this.GpsDevices.Remove(_monitorDict[node.Id]);
                        _monitorDict.Remove(node.Id);
                        lsVehicleNodes.Remove(node);
                        _geoDecodingVehicles.TryRemove(node.DevId, out var _);
                    });
                }
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    var onlineCount = lsVehicleNodes.Count(n => n.IsOnline == 1);
                    var offLineCount = lsVehicleNodes.Count - onlineCount;
                    StatisticsInfo.TotalNum = lsVehicleNodes.Count > 0 ? lsVehicleNodes.Count : 0;
                    StatisticsInfo.OnlineNum = onlineCount > 0 ? onlineCount : 0;
                    StatisticsInfo.OfflineNum = offLineCount > 0 ? offLineCount : 0;
                });
                // Queued after the recount, so on the UI thread it runs second. It also clears the
                // alarm, sleep, stop and GPS-invalid counters that the recount leaves alone.
                if (_monitorDict.Count == 0)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        StatisticsInfo.TotalNum = 0;
                        StatisticsInfo.OnlineNum = 0;
                        StatisticsInfo.OfflineNum = 0;
                        StatisticsInfo.SleepNum = 0;
                        StatisticsInfo.StopWorkNum = 0;
                        StatisticsInfo.AlarmNum = 0;
                        StatisticsInfo.GpsInvalidNum = 0;
                    });
                }
                //通知地图删除地图对应的车
                Task.Run(() =>
                {
                    // Sends the ids of all requested nodes from a pool thread, including nodes
                    // that had no row.
                    _eventAggregator.GetEvent<DeleteVehicleEvent>().Publish(devNodes.Select(n => n.Id).ToList());
                });
            }
            finally
            {
                Monitor.Exit(Locker);
            }
        }

        #endregion
    }

}
