/*
 * Drives the track-playback side bar. It checks a device and time range, then gets the device's
 * GPS history in one of several ways: a WebSocket request, a native track-query API that streams
 * records to callbacks, a .track or .nmea file, or a local cache file. Every raw record becomes a
 * TrackModel in _trackDatas, and as points are added they are grouped into coloured runs in
 * _trackSegments, matched against active-safety alarms and OBD records fetched beforehand, and
 * given a running mileage. Playback, drawing, export and list display happen elsewhere: this view
 * model only publishes Prism events and reacts to progress, finish and pause events coming back. A
 * search or import starts by clearing the shared point lists, and the alarm and OBD queries finish
 * before the track query so their records can be attached to points. A separate one-day trace
 * report fills TrackHistoryDataSource, whose rows can be drawn on the map as routes or stop
 * markers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Apis;
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.TrackSideBar.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using CommonServiceLocator;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace NewClientWpf.Modules.TrackSideBar.ViewModel
{
    /// <summary>
    /// Exported through MEF. The importing constructor receives the event aggregator, network
    /// service and settings service; the JT808 service and the global data come from the service
    /// locator in InitIoc. All track state lives in private lists that the search, import and
    /// callback paths fill and the commands read. The code therefore assumes one search at a time,
    /// and CanExecute is the flag that reflects whether a new one may start.
    /// </summary>
    [Export]
    public class TrackSideBarViewModel : ObservableBase
    {
        /// <summary>
        /// Carries every WebSocket request made here: the getTrace track query, the getTraceReport
        /// history, and the alarm and OBD lookups. The native track query goes through
        /// _networkService instead.
        /// </summary>
        private IJt808NetService _jt808NetService;
        private AppGlobalData _appGlobalData;
        /// <summary>
        /// One-shot timeout for the WebSocket searches. It is started just before a request and
        /// stopped by the reply handlers. If it fires first, its handler stops it, shows a timeout
        /// tip and re-enables searching. Its interval is fixed at construction from _searchTimeout.
        /// </summary>
        private readonly Timer _seacherTimer;

        /// <summary>
        /// Handle of the open native track query. 0 means no query is open, and StopSearchTrack
        /// tests this before stopping and closing the handle, then resets it to 0.
        /// </summary>
        private int _trackHandle;
        /// <summary>
        /// Total record count reported by TrackCountCallback. TrackDataCallback uses it as the
        /// denominator of the search progress.
        /// </summary>
        private int _dataCount;
        private bool _hasStop;
        private bool _IsTraceHistory;
        private bool _IsTraceDetail;
        private bool _ShowTraceModel;
        private bool _hasFinished;
        private bool _isNormalPlay;
        private bool _hasPaused;
        private bool _hasLoaded;
        /// <summary>
        /// 1-based row number for the next point built from a search or a JSON source. It is reset
        /// to 1 before each search or import and post-incremented per kept point, so records
        /// skipped by the time filter use no number.
        /// </summary>
        private int _rowIndex = 1;
        /// <summary>
        /// Set once the first stored point and the next one both report a zero odometer. From then
        /// on, mileage steps are measured from coordinates instead of odometer differences. Cleared
        /// at the start of each search or import.
        /// </summary>
        private bool _isGpsLiCheng;
        /// <summary>
        /// Search timeout in milliseconds, also passed as the WebSocket request timeout and the
        /// native receive timeout. InitLocalVariables may replace it from the
        /// CUSTOM/SEARCH_TRACK_TIME_OUT setting, which happens before the timer is built from it.
        /// </summary>
        private uint _searchTimeout = 60000;
        /// <summary>
        /// Upper limit, in days, on EndTime minus BeginTime that OnSearchTrack accepts. OnLoaded
        /// can override it from the TrackSearchMaxInterval setting.
        /// </summary>
        private int _maxTrackSearchInterval = 7; // 7 days
        /// <summary>
        /// Time of the last kept record while AddTrackModels and LoadJsonTrackFile apply the
        /// ParkTime minimum gap. Each kept record moves it forward.
        /// </summary>
        private DateTime _baseTime = DateTime.Now;
        /// <summary>
        /// Mean Earth radius in kilometres, so CalculateDistance returns kilometres.
        /// </summary>
        private const double EarthRadiusKm = 6371;
        /// <summary>
        /// Fixed marker ids for the trace-history drawings published in OnSelectTrackRecordPlay:
        /// one for a stop marker, and three for a driving route with its start and end markers.
        /// </summary>
        private uint stopMarkId = 100000;
        private uint traveMarkId = 100001;
        private uint traveStartMarkId = 100002;
        private uint traveEndMarkId = 100003;
        /// <summary>
        /// Points of the current track in arrival order. Every search, import or cache replay
        /// clears and refills it, and playback, export, mileage and map-line export all read it.
        /// </summary>
        private readonly List<TrackModel> _trackDatas = new List<TrackModel>();
        /// <summary>
        /// Active-safety alarms for the current range, sorted by alarm time. AddTrackModels removes
        /// an alarm once it has been attached to a point.
        /// </summary>
        private readonly List<PeripheralAlarmModel> _activeSafeAlarms = new List<PeripheralAlarmModel>();
        /// <summary>
        /// Sorted by report time; like the alarms, a record is removed once it has been attached to
        /// a point.
        /// </summary>
        private readonly List<TrackObdModel> _obdDataRecords = new List<TrackObdModel>(); //Obd数据
        /// <summary>
        /// Raw records from the native callback path. Each callback appends one entry here and one
        /// to _trackDatas, so the two lists keep the same length and an index into one addresses
        /// the same point in the other.
        /// </summary>
        private readonly List<VehicleTrack_S> _gpsDatas = new List<VehicleTrack_S>();

        /// <summary>
        /// Native callback delegates. Holding them in fields keeps them reachable while native code
        /// may still call them. Because the fields are static, each new instance replaces the
        /// delegates set by the previous one.
        /// </summary>
        private static NewClientWpf.Apis.NetApi.FUNVehiTrackMsgCB _trackMsgCb;
        private static NewClientWpf.Apis.NetApi.FUNVehiTrackDataCB_L _trackDataCb;
        private static NewClientWpf.Apis.NetApi.FUNTrackCountCB_L _trackCountCb;

        private List<KeyValueModel> _spacingDataSource;
        private List<KeyValueModel> _deviceDataSource;
        private double _progressValue;
        private double _trackPointInterval;
        private bool _canExecute;
        private bool _isPlaying;
        private bool _isHistoryAvailable;
        private string _loadingText;
        private bool _isBusy;
        /// <summary>
        /// Segment classes returned by GetTrackSegmentType. ClassifyNone means the point is not
        /// placed in any segment.
        /// </summary>
        private const int ClassifyNone = 0;
        private const int ClassifyNormal = 1;
        private const int ClassifyAlarmExist = 2;
        private const int ClassifyBatch = 3;
        private const int ClassifyGpsInv = 4;
        private string _mileage;
        private bool _showHistory;
        private string _distanceUnitDesc;
        private bool _showTrackPoint;
        private bool _showParkingOrAlarmPoints;
        private bool _showTrackDirection;
        private bool _canUseTrackDirection;
        private bool _enableTrackWeight;
        private double _playStartIndex = -0.1F;
        /// <summary>
        /// GUID assigned in the constructor. Vehicle-selection events carry it, so this instance
        /// ignores selections aimed at another side bar.
        /// </summary>
        private string _identity;
        private string _trackColor;
        private int _trackWeight;
        private int _trackOpacity;
        private double _realOpacity;
        private readonly List<TrackSegmentModel> _trackSegments = new List<TrackSegmentModel>();
        private bool _showTrackLineManage;
        private bool _showImportTrack;
        private IEventAggregator _eventAggregator;
        private INetworkService _networkService;
        private IAppSettingService _appSettingService;
        /// <summary>
        /// Row last chosen in the trace-history list, set by OnSelectTrackRecord.
        /// </summary>
        private TrackHistoryDataModel SelectTrack;

        public ObservableCollection<TrackHistoryDataModel> TrackHistoryDataSource { get; set; }

        /// <summary>
        /// The call order matters. InitIoc must run first, because InitLocalVariables assigns
        /// properties whose setters publish events. InitLocalVariables reads the timeout setting
        /// before the timer is created from _searchTimeout. HasStop and HasFinish start true so the
        /// UI begins in the stopped state, and IsTraceDetail = true publishes the detail-mode
        /// events once.
        /// </summary>
        [ImportingConstructor]
        public TrackSideBarViewModel(IEventAggregator eventAggregator, INetworkService networkService, IAppSettingService appSettingService)
        {
            HasStop = true;
            HasFinish = true;
            InitIoc(eventAggregator, networkService, appSettingService);
            InitTrackQueryCallback();
            InitLocalVariables();
            InitCommand();
            Subscribe();
            Identity = Guid.NewGuid().ToString();
            _seacherTimer = new Timer(_searchTimeout);
            _seacherTimer.Elapsed += _seacherTimer_Elapsed;
            IsTraceDetail = true;
            TrackHistoryDataSource = new ObservableCollection<TrackHistoryDataModel>();
        }

        /// <summary>
        /// Turning history mode on announces it through IsSerahTrackHistory and stops any running
        /// playback through ClearTraceDatial. Turning it off publishes nothing.
        /// </summary>
        public bool IsTraceHistory
        {
            get { return _IsTraceHistory; }
            set
            {
                Set(() => IsTraceHistory, ref _IsTraceHistory, value);
                if (value)
                {
                    _eventAggregator.GetEvent<IsSerahTrackHistory>().Publish(true);
                    ClearTraceDatial();
                }
            }
        }

        /// <summary>
        /// Turning detail mode on clears the status markers from the map and announces that history
        /// mode is off. Turning it off publishes nothing.
        /// </summary>
        public bool IsTraceDetail
        {
            get { return _IsTraceDetail; }
            set
            {
                Set(() => IsTraceDetail, ref _IsTraceDetail, value);
                if (value)
                {
                    _eventAggregator.GetEvent<AddVehicleStatusClearMarkToMap>().Publish(true);
                    _eventAggregator.GetEvent<IsSerahTrackHistory>().Publish(false);
                }
            }
        }

        /// <summary>
        /// 是否显示轨迹回放开关
        /// </summary>
        public bool ShowTraceModel
        {
            // Shown only when OnLoaded finds a new enough server and the merging permission.
            get { return _ShowTraceModel; }
            set
            {
                Set(() => ShowTraceModel, ref _ShowTraceModel, value);
            }
        }

        public bool HasStop
        {
            get { return _hasStop; }
            set { Set(() => HasStop, ref _hasStop, value); }
        }

        public bool HasFinish
        {
            get { return _hasFinished; }
            set { Set(() => HasFinish, ref _hasFinished, value); }
        }

        public bool IsNormalPlay
        {
            get { return _isNormalPlay; }
            set { Set(() => IsNormalPlay, ref _isNormalPlay, value); }
        }

        /// <summary>
        /// Search criteria shared by all commands: device, begin and end, distance, ParkTime in
        /// minutes, track type and the trace-report date. It is created in InitLocalVariables with
        /// ParkTime 0 and is overwritten by remote play, cache replay and file import.
        /// </summary>
        public PathQueryModel CurrentData { get; set; }

        public List<KeyValueModel> SpacingDataSource
        {
            get { return _spacingDataSource; }
            set { Set(() => SpacingDataSource, ref _spacingDataSource, value); }
        }

        public List<KeyValueModel> DeviceDataSource
        {
            get { return _deviceDataSource; }
            set { Set(() => DeviceDataSource, ref _deviceDataSource, value); }
        }

        /// <summary>
        /// Slider position as a percentage. During a native search TrackDataCallback writes the
        /// download progress into it; during playback the player's progress events write it;
        /// OnMoveToNewPosition reads it as the seek target.
        /// </summary>
        public double ProgressValue
        {
            get { return _progressValue; }
            set { Set(() => ProgressValue, ref _progressValue, value); }
        }

        public double TrackPointInterval
        {
            get { return _trackPointInterval; }
            set
            {
                // Publishes only when Set reports a change, and truncates to int: a value of 2.7
                // is sent as 2.
                if (Set(() => TrackPointInterval, ref _trackPointInterval, value))
                {
                    _eventAggregator.GetEvent<SetPlaySpeedEvent>().Publish((int)TrackPointInterval);
                }
            }
        }

        /// <summary>
        /// False while a search or import runs. StopSearchTrack and the timeout handler set it back
        /// to true.
        /// </summary>
        public bool CanExecute
        {
            get { return _canExecute; }
            set { Set(() => CanExecute, ref _canExecute, value); }
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            set
            {
                Set(() => IsPlaying, ref _isPlaying, value);
                // Kept as the inverse of IsPlaying, so the history controls are disabled during
                // playback.
                IsHistoryAvailable = !_isPlaying;
            }
        }

        public bool IsHistoryAvailable
        {
            get { return _isHistoryAvailable; }
            set { Set(() => IsHistoryAvailable, ref _isHistoryAvailable, value); }
        }

        public string LoadingText
        {
            get { return _loadingText; }
            set { Set(() => LoadingText, ref _loadingText, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        /// <summary>
        /// Display text of the total distance, without a unit. Every search or import resets it to
        /// "0".
        /// </summary>
        public string Mileage
        {
            get { return _mileage; }
            set { Set(() => Mileage, ref _mileage, value); }
        }

        public bool ShowHistory
        {
            get { return _showHistory; }
            set { Set(() => ShowHistory, ref _showHistory, value); }
        }

        public string DistanceUnitDesc
        {
            get { return _distanceUnitDesc; }
            set { Set(() => DistanceUnitDesc, ref _distanceUnitDesc, value); }
        }

        public bool ShowTrackPoint
        {
            get { return _showTrackPoint; }
            set
            {
                // Publishes on every assignment, even when the value did not change.
                Set(() => ShowTrackPoint, ref _showTrackPoint, value);
                _eventAggregator.GetEvent<SetDisplayTrackPointEvent>().Publish(ShowTrackPoint);
            }
        }

        public bool ShowParkingOrAlarmPoints
        {
            get { return _showParkingOrAlarmPoints; }
            set
            {
                Set(() => ShowParkingOrAlarmPoints, ref _showParkingOrAlarmPoints, value);
                _eventAggregator.GetEvent<SetDisplayTrackParkingPointEvent>().Publish(ShowParkingOrAlarmPoints);
            }
        }

        public bool ShowTrackDirection
        {
            get { return _showTrackDirection; }
            set
            {
                Set(() => ShowTrackDirection, ref _showTrackDirection, value);
                // The weight control is enabled only while direction arrows are off.
                EnableTrackWeight = !ShowTrackDirection;
            }
        }

        /// <summary>
        /// True only for the map type checked in OnLoaded. When false, OnLoaded forces the arrows
        /// off.
        /// </summary>
        public bool CanUseTrackDirection
        {
            get { return _canUseTrackDirection; }
            set { Set(() => CanUseTrackDirection, ref _canUseTrackDirection, value); }
        }

        public bool EnableTrackWeight
        {
            get { return _enableTrackWeight; }
            set { Set(() => EnableTrackWeight, ref _enableTrackWeight, value); }
        }

        public string Identity
        {
            get { return _identity; }
            set
            {
                Set(() => Identity, ref _identity, value);
            }
        }

        public string TrackColor
        {
            get { return _trackColor; }
            set { SetProperty(ref _trackColor, value); }
        }

        public int TrackWeight
        {
            get { return _trackWeight; }
            set { SetProperty(ref _trackWeight, value); }
        }

        public int TrackOpacity
        {
            get { return _trackOpacity; }
            set
            {
                SetProperty(ref _trackOpacity, value);
                // Maps the 0–255 setting onto 0–1: 255 gives 1 and 128 gives about 0.502.
                RealOpacity = value * 1f / 255;
            }
        }

        public double RealOpacity
        {
            get { return _realOpacity; }
            set { SetProperty(ref _realOpacity, value); }
        }

        public bool ShowTrackLineManage
        {
            get { return _showTrackLineManage; }
            set { SetProperty(ref _showTrackLineManage, value); }
        }

        public bool ShowImportTrack
        {
            get { return _showImportTrack; }
            set { SetProperty(ref _showImportTrack, value); }
        }

        /// <summary>
        /// Deferred work that runs once the map finishes loading. A remote play request sets it,
        /// the map-initialized handler runs it, and OnSearchTrack clears it so the same request
        /// does not run again on a later map initialization.
        /// </summary>
        public Action AfterMapLoadedAction { get; set; }

        /// <summary>
        /// Set by TrackMapInitializeCompletedEvent. After that, a remote play request runs at once
        /// instead of waiting.
        /// </summary>
        public bool MapHasLoaded { get; set; }

        public ICommand ShowDeviceSearchDialogCommand { get; private set; }

        public ICommand LoadedCommand { get; private set; }

        public ICommand UnloadedCommand { get; private set; }

        public ICommand SearchTrackCommand { get; private set; }

        public ICommand PlayTrackCommand { get; private set; }

        public ICommand PausePlayTrackCommand { get; private set; }

        public ICommand ExportTrackFileCommand { get; private set; }

        public ICommand AddTrackCommand { get; private set; }

        public ICommand StopPlayTrackCommand { get; private set; }

        public ICommand DeleteTrackDataCommand { get; private set; }

        public ICommand SetTrackModeCommand { get; private set; }

        public ICommand ShowHistoryCommand { get; private set; }

        public ICommand MoveToNewPositionCommand { get; private set; }

        public ICommand TemporaryPausePlayCommand { get; private set; }

        public ICommand FuzzySearchCommand { get; private set; }

        public ICommand SaveTrackSettingCommand { get; private set; }

        public ICommand SetLineToDeviceCommand { get; private set; }

        public ICommand ImportTrackCommand { get; private set; }

        public ICommand SearchTraceHistoryCommand { get; private set; }

        public ICommand SelectTrackRecordCommand { get; private set; }

        #region 轨迹回放操作

        /// <summary>
        /// Runs on a timer thread. Stopping the timer makes it fire once per search. The UI flags
        /// are set through the dispatcher; the tip is published from the timer thread.
        /// </summary>
        private void _seacherTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _seacherTimer.Stop();
            ShowTip(ResourceHelper.FindKey("SearchTimeout"));
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
                CanExecute = true;
            });
        }

        /// <summary>
        /// Defaults applied before the view loads. Several of these setters publish events, so
        /// _eventAggregator must already be set.
        /// </summary>
        private void InitLocalVariables()
        {
            TrackPointInterval = 5; // default: x5
            Mileage = "0";
            ShowTrackPoint = false;
            ShowTrackDirection = true;
            IsPlaying = false;
            CanExecute = true;
            IsNormalPlay = true;
            CurrentData = new PathQueryModel { ParkTime = 0 };

            //超时时间配置项
            if (uint.TryParse(_appSettingService.GetAppSetting("CUSTOM", "SEARCH_TRACK_TIME_OUT", 60000.ToString()), out var searchTrackTimeout))
            {
                // A setting that does not parse as uint leaves the 60000 ms default in place.
                _searchTimeout = searchTrackTimeout;
            }
        }

        private void InitTrackQueryCallback()
        {
            // Binds the instance methods to the static delegate fields. SearchTrack later
            // registers them with each native handle it opens.
            _trackMsgCb = TrackMsgCallback;
            _trackDataCb = TrackDataCallback;
            _trackCountCb = TrackCountCallback;
        }

        /// <summary>
        /// The first three services come from MEF. The JT808 service and AppGlobalData are resolved
        /// through the common service locator, which must be configured before this view model is
        /// built.
        /// </summary>
        private void InitIoc(IEventAggregator eventAggregator, INetworkService networkService, IAppSettingService appSettingService)
        {
            _eventAggregator = eventAggregator;
            _networkService = networkService;
            _appSettingService = appSettingService;
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
        }

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);
            FuzzySearchCommand = new DelegateCommand<ItemSelectedEventArgs>(OnFuzzySearch);
            SearchTrackCommand = new DelegateCommand(OnSearchTrack);
            PlayTrackCommand = new DelegateCommand(OnPlayTrack);
            PausePlayTrackCommand = new DelegateCommand(OnPausePlayTrack);
            ExportTrackFileCommand = new DelegateCommand(OnExportTrack);
            AddTrackCommand = new DelegateCommand(OnAddTrack);
            StopPlayTrackCommand = new DelegateCommand(OnStopPlayTrack);
            DeleteTrackDataCommand = new DelegateCommand(OnDeleteTrack);
            SetTrackModeCommand = new DelegateCommand<string>(p =>
            {
                // A non-numeric parameter parses as 0, which counts as normal play. The mode is
                // also stored in CurrentData.TrackType so a later search sends it, and is
                // published to the player.
                int.TryParse(p, out var playMode);
                IsNormalPlay = playMode == 0;
                CurrentData.TrackType = playMode;
                _eventAggregator.GetEvent<SetPlayTrackModeEvent>().Publish(playMode);
            });
            ShowHistoryCommand = new DelegateCommand(OnShowTrackHistory);
            ShowDeviceSearchDialogCommand = new DelegateCommand(OnShowDeviceDialog);
            SearchTraceHistoryCommand = new DelegateCommand(OnSearchTraceHistory);
            MoveToNewPositionCommand = new DelegateCommand(OnMoveToNewPosition);
            TemporaryPausePlayCommand = new DelegateCommand(OnTemporaryPausePlay);
            SaveTrackSettingCommand = new DelegateCommand(OnSaveTrackSetting);
            SetLineToDeviceCommand = new DelegateCommand(OnSetLineToDevice);
            ImportTrackCommand = new DelegateCommand(OnImportTrack);
            SelectTrackRecordCommand = new DelegateCommand<TrackHistoryDataModel>(OnSelectTrackRecord);
        }

        private void OnSelectTrackRecord(TrackHistoryDataModel record)
        {
            // Remembers the row, then draws it on the map.
            SelectTrack = record;
            OnSelectTrackRecordPlay(record);
        }



        /// <summary>
        /// Clears the earlier status markers first, even when record is null, so choosing nothing
        /// empties the map. iStatus 1 draws a route with start and end markers from
        /// record.Locations. iStatus 0 draws one stop marker at record.lat and record.lng. Any
        /// other status draws nothing.
        /// </summary>
        private void OnSelectTrackRecordPlay(TrackHistoryDataModel record)
        {
            this._eventAggregator.GetEvent<AddVehicleStatusClearMarkToMap>().Publish(true);
            if (record == null)
            {
                return;
            }
            if (record.iStatus == 1)
            {
                string builderLatitude = string.Empty;
                string builderLongitude = string.Empty;
                // A route without locations draws nothing. The first-and-last indexing below
                // depends on this check.
                if (record.Locations == null || record.Locations.Count == 0)
                {
                    return;
                }
                List<string> latitudes = new List<string>();
                List<string> longitudes = new List<string>();
                if (record.Locations.Count > 0)
                {
                    // Each location goes through FixGps only when IsValidPosition accepts it; any
                    // other location is passed through unchanged.
                    foreach (TraceLocation loc in record.Locations)
                    {
                        double lat = loc.Lng;
                        double lng = loc.Lat;
                        double newlat = loc.Lng;
                        double newlng = loc.Lat;
                        if (CommonHelper.IsValidPosition(lat, lng))
                        {
                            CommonHelper.FixGps(lat, lng, ref newlat, ref newlng);
                        }
                        // Commas are replaced so that a culture writing decimal commas cannot
                        // clash with the comma separator added by string.Join below.
                        latitudes.Add(newlng.ToString().Replace(",", "."));
                        longitudes.Add(newlat.ToString().Replace(",", "."));
                    }
                    // The route is sent as two comma-separated lists, one per axis, in matching
                    // order: three locations give three values in each.
                    builderLatitude = string.Join<string>(",", latitudes);
                    builderLongitude = string.Join<string>(",", longitudes);
                }
                //轨迹
                this._eventAggregator.GetEvent<AddVehicleStatusToMap>().Publish(new MarkerJsonModel
                {
                    Latitude = builderLatitude,
                    Longitude = builderLongitude,
                    MapType = AppHelper.Instance.GetMapType(),
                    MarkerName = DeviceManager.Instance.GetDevice(CurrentData.DevId)?.DevName + "(" + ResourceHelper.FindKey("Track_VechileDriving") + ")",
                    MarkerId = traveMarkId,
                    MarkerType = 9,
                    MarkerDesc = "",
                    MarkerColor = "0000FF",
                });
                //开始点
                this._eventAggregator.GetEvent<AddVehicleStatusToMap>().Publish(new MarkerJsonModel()
                {
                    Latitude = latitudes[0],
                    Longitude = longitudes[0],
                    MapType = AppHelper.Instance.GetMapType(),
                    MarkerName = DeviceManager.Instance.GetDevice(CurrentData.DevId)?.DevName + "(" + ResourceHelper.FindKey("AlarmStart") + ")(" + record.Time + ")",
                    MarkerId = traveStartMarkId,
                    MarkerType = 1,
                    MarkerDesc = "",
                    MarkerColor = "0000FF",
                });
                //结束点
                this._eventAggregator.GetEvent<AddVehicleStatusToMap>().Publish(new MarkerJsonModel()
                {
                    Latitude = latitudes[latitudes.Count - 1],//最后一个点
                    Longitude = longitudes[longitudes.Count - 1],
                    MapType = AppHelper.Instance.GetMapType(),
                    MarkerName = DeviceManager.Instance.GetDevice(CurrentData.DevId)?.DevName + "(" + ResourceHelper.FindKey("AlarmEnd") + " (" + record.TimeEnd + ")",
                    MarkerId = traveEndMarkId,
                    MarkerType = 1,
                    MarkerDesc = "",
                    MarkerColor = "FF0000",
                });

                // Returns so that the stop branch below never runs for a route.
                return;
            }
            if (record.iStatus == 0)
            {
                double lat = record.lng;
                double lng = record.lat;
                double newLat = record.lng;
                double newLng = record.lat;

                if (CommonHelper.IsValidPosition(lat, lng))
                {
                    // Only positions accepted by IsValidPosition are corrected. An invalid stop
                    // position is drawn as received.
                    CommonHelper.FixGps(lat, lng, ref newLat, ref newLng);
                }

                this._eventAggregator.GetEvent<AddVehicleStatusToMap>().Publish(new MarkerJsonModel()
                {
                    Latitude = newLng.ToString().Replace(",", "."),
                    Longitude = newLat.ToString().Replace(",", "."),
                    MapType = AppHelper.Instance.GetMapType(),
                    MarkerName = DeviceManager.Instance.GetDevice(CurrentData.DevId)?.DevName + "(" + ResourceHelper.FindKey("Track_VechileStop") + ")(" + record.Time + "—" + record.TimeEnd + ")",
                    MarkerId = stopMarkId,
                    MarkerType = 1,
                    MarkerDesc = "",
                    MarkerColor = "FF0000",
                });
            }
        }

        /// <summary>
        /// A fuzzy-search pick sets the device. A pick without a selected item sets DevId to null,
        /// and OnSearchTrack then asks for a device.
        /// </summary>
        private void OnFuzzySearch(ItemSelectedEventArgs param)
        {
            if (param == null)
            {
                return;
            }
            CurrentData.DevId = param.SelectedItem?.DevId;
        }

        /// <summary>
        /// Wires the side bar to the rest of the application. A trailing true is Prism's
        /// keepSubscriberReferenceAlive, so those subscriptions hold a strong reference to this
        /// view model.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Subscribe(dev =>
            {
                // Only selections that carry this instance's Identity are applied.
                if (dev.Identity != Identity)
                {
                    return;
                }
                CurrentData.DevId = dev?.DevId;
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<VehicleLoadedFinishedEvent>().Subscribe(p =>
            {
                // InitDataSource guards itself with _hasLoaded, so repeated events fill the list
                // only once.
                InitDataSource();
            }, true);
            // Replays a cached track file on a background thread; see OnPlayTrackHistory.
            _eventAggregator.GetEvent<PlayTrackHistoryEvent>().Subscribe(OnPlayTrackHistory,
                ThreadOption.BackgroundThread, true);

            _eventAggregator.GetEvent<TrackMapInitializeCompletedEvent>().Subscribe(p =>
            {
                // Marks the map as ready and runs any deferred remote play. When the payload is
                // true, the line-manage and import permissions are also read.
                MapHasLoaded = true;
                if (AfterMapLoadedAction != null)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(AfterMapLoadedAction);
                }
                if (p)
                {
                    ShowTrackLineManage = UserPrivilegeManager.Instance.HasXmlPermission("config.showTrackLineManage");
                    ShowImportTrack = UserPrivilegeManager.Instance.HasXmlPermission("config.enableImportTrack");
                }
            }, ThreadOption.UIThread);

            _eventAggregator.GetEvent<RemotePlayTrackEvent>().Subscribe(p =>
            {
                // Copies the device, range, distance, track type and park time into CurrentData,
                // then stops playback and starts a fresh search. The work is wrapped in
                // AfterMapLoadedAction so it waits for the map when the map is not ready yet.
                var dev = new SearchVehicleResultModel { DevId = p.DevId, Identity = Identity };
                AfterMapLoadedAction = () =>
                {
                    _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(dev);
                    CurrentData.DevId = p.DevId;
                    CurrentData.BeginTime = p.BeginTime;
                    CurrentData.EndTime = p.EndTime;
                    CurrentData.Distance = p.Distance;
                    CurrentData.TrackType = p.TrackType;
                    CurrentData.ParkTime = p.ParkTime;
                    _eventAggregator.GetEvent<SetPlayTrackModeEvent>().Publish(p.TrackType);
                    OnStopPlayTrack();
                    OnSearchTrack();
                };
                if (MapHasLoaded)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(AfterMapLoadedAction);
                }
            }, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<FinishPlayTrackEvent>().Subscribe(p =>
            {
                // The player reports that playback ended, and the flags return to the stopped
                // state on the UI thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    HasFinish = true;
                    HasStop = true;
                    IsPlaying = false;
                });
            });
            _eventAggregator.GetEvent<ReportPlayTrackProgressEvent>().Subscribe(p =>
           {
               DispatcherHelper.CheckBeginInvokeOnUI(() =>
               {
                   // Progress above 100 is clamped: 130 shows as 100.
                   ProgressValue = p > 100 ? 100 : p;
               });
           });
            _eventAggregator.GetEvent<ExportTrackDataEvent>().Subscribe(OnExportTrackDatas);
            _eventAggregator.GetEvent<SpeedUnitChangedFromWebEvent>().Subscribe(OnSpeedUnitChanged, ThreadOption.BackgroundThread);
            _eventAggregator.GetEvent<PausePlayTrackNotifyEvent>().Subscribe(p =>
            {
                // A pause request from elsewhere goes through OnPausePlayTrack, which acts only
                // while playing.
                OnPausePlayTrack();
            }, ThreadOption.UIThread);
        }

        /// <summary>
        /// Replays a cache file written by SaveGpsDataToLocalFile. The file name must have the form
        /// name_begin~end, with both times in yyyy-MM-dd HH-mm-ss form. A missing file, a name
        /// without an underscore, or a second part without a tilde is ignored. The file is read on
        /// a pool thread, and the rest continues after the await.
        /// </summary>
        private async void OnPlayTrackHistory(string p)
        {
            if (!System.IO.File.Exists(p))
            {
                return;
            }

            string fileName = System.IO.Path.GetFileNameWithoutExtension(p);
            string[] fileNameParts = fileName.Split('_');

            if (fileNameParts.Length < 2)
            {
                return;
            }

            // fileNameParts[1] is the text between the first and second underscore, expected to
            // hold begin~end.
            string[] timeParts = fileNameParts[1].Split('~');

            if (timeParts.Length < 2)
            {
                return;
            }

            DateTime startTime = DateTime.ParseExact(timeParts[0], "yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture);
            DateTime endTime = DateTime.ParseExact(timeParts[1], "yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture);

            List<TrackModel> data = await Task.Run(() =>
            {
                return GetTrackDataFromHistoryFile(p);
            });

            OnPlayHistoryTrackFromFile(startTime, endTime, data);
        }

        /// <summary>
        /// A file that deserializes to null yields an empty list. Each cached record is copied into
        /// a TrackModel, and its background colour is recomputed from its status and batch flag.
        /// </summary>
        private List<TrackModel> GetTrackDataFromHistoryFile(string filePath)
        {
            var trackCacheModels = SerializeHelper.Deserialize<TrackCacheModel>(filePath);

            if (trackCacheModels == null)
            {
                return new List<TrackModel>();
            }

            return trackCacheModels.Select(t =>
            {
                var model = new TrackModel();
                model.DiffMemberClone(t);
                model.VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(t.VehicleStatus, t.IsbBatch);
                return model;
            }).ToList();
        }

        /// <summary>
        /// Replays cached points as a fresh track. It selects the device, sets the range, stops
        /// playback, clears the lists and the map, segments the points, publishes them and starts
        /// playing. Active-safety alarms are fetched only afterwards, so here they are only listed,
        /// not merged into any point's AlarmInfo. An empty list does nothing.
        /// </summary>
        private void OnPlayHistoryTrackFromFile(DateTime startTime, DateTime endTime, List<TrackModel> datas)
        {
            if (datas == null || datas.Any() == false)
            {
                return;
            }
            var devId = datas.First().DevId;
            var vehicle = new SearchVehicleResultModel { DevId = devId, Identity = Identity };
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(vehicle);
            CurrentData.DevId = devId;
            CurrentData.BeginTime = startTime;
            CurrentData.EndTime = endTime;
            OnStopPlayTrack();
            _hasPaused = false;
            _playStartIndex = -0.1F;
            _trackDatas.Clear();
            _trackSegments.Clear();
            _activeSafeAlarms.Clear();
            _obdDataRecords.Clear();
            _eventAggregator.GetEvent<ClearTrackDataEvent>().Publish(string.Empty);
            _trackDatas.AddRange(datas);
            // Segmentation starts from ClassifyNone, so the first non-null point always opens a
            // segment.
            int prevTrackSegmentType = 0;
            TrackSegmentModel prevTrackSeg = null;
            foreach (TrackModel model in _trackDatas)
            {
                prevTrackSegmentType = ClassifyTrackPointIntoIntervals(model, prevTrackSegmentType, _trackSegments, ref prevTrackSeg);
            }
            _eventAggregator.GetEvent<SearchTrackEvent>().Publish(new SearchTrackEventParam
            {
                DevId = _trackDatas.First().DevId,
                StartTime = startTime,
                EndTime = endTime,
                TrackDatas = _trackDatas
            });

            OnPlayTrack();

            //查询当前轨迹对应的主动安全报警
            this.QueryActiveSafeAlarms(datas.First().DevId, startTime, endTime, () => { });
        }

        /// <summary>
        /// Runs on a background thread and recomputes the displayed total over all current points
        /// when the speed unit changes. An empty track does nothing.
        /// </summary>
        private void OnSpeedUnitChanged(int speedUnit)
        {
            if (_trackDatas == null || _trackDatas.Any() == false)
            {
                return;
            }
            CalcMileage(_trackDatas);
        }

        /// <summary>
        /// Publishes the whole point list with the current device and range. An empty list
        /// publishes nothing.
        /// </summary>
        private void ShowTrackDataInMonitorList()
        {
            if (_trackDatas.Count == 0)
            {
                return;
            }
            _eventAggregator.GetEvent<SearchTrackEvent>().Publish(new SearchTrackEventParam
            {
                DevId = CurrentData.DevId,
                StartTime = CurrentData.BeginTime,
                EndTime = CurrentData.EndTime,
                TrackDatas = _trackDatas
            });
        }

        /// <summary>
        /// Builds a TrackModel from one native record and appends it to _trackDatas. Fields that
        /// depend on the device are filled only when DeviceManager knows the device. The mileage
        /// text uses nLichengCount, which CalcMileage(ref) must already have set for this record.
        /// </summary>
        private void GetTrackModel(VehicleTrack_S data, int speedUnit)
        {
            TrackModel model = new TrackModel
            {
                DevId = CommonHelper.GetStringFromBytes(data.szDevIDNO),
                RowIndex = _rowIndex++,
                IsDriftGps = !IsValidGps(data.Gps),
            };
            DeviceModel device = DeviceManager.Instance.GetDevice(model.DevId);
            if (device != null)
            {
                model.Id = device.nID;
                model.VehicleIconIndex = device.VehicleIcon;
                model.VehicleNo = device.DevName;
                model.AlarmInfo = CommonHelper.GetTrackDiskAndRecordAlarmInfo(data.Gps.uiStatus, device.DiskType, device, model);
                model.Status = VehicleStatusHelper.GetTrackMapVehicleStatus(device, data.Gps);
                model.ParkingTimeStatus = VehicleStatusHelper.GetVehicleStoppedTime(data.Gps.uiStatus, device.IOnline, data.Gps.ParkTime, data.Gps.Latitude, data.Gps.Longitude);
                model.VehicleStatus = DeviceManager.Instance.GetVehicleStatusIcon(data.Gps, model.AlarmInfo);
            }


            model.GpsTime = data.Gps.Time.ToDTime();

            // Raw coordinates are integers in millionths of a degree: 114123456 becomes
            // 114.123456. The raw Longitude goes into lat and then into LongitudeOrigin and
            // Longitude, so the stored fields still match their names.
            double lat = data.Gps.Longitude / 1000000.0;
            double lng = data.Gps.Latitude / 1000000.0;

            double newLat = lat;
            double newLng = lng;
            CommonHelper.FixGps(lat, lng, ref newLat, ref newLng);

            model.LongitudeOrigin = newLat;
            model.LatitudeOrigin = newLng;
            model.Longitude = string.Format("{0:f6}", newLat).ReplaceCommaToDot();
            model.Latitude = string.Format("{0:f6}", newLng).ReplaceCommaToDot();
            model.GpsStatus = data.Gps.GpsStatus;
            model.MonitorStatus = model.Status;
            model.IsGpsValid = CommonHelper.IsValidGps(data.Gps);
            // A linear scan: each new point compares its GPS time with every earlier point, so n
            // points cost about n²/2 comparisons.
            model.IsDuplicatePoint = _trackDatas.Exists(t => t.GpsTime == model.GpsTime);//判断是否为重复点
            model.VehiDirection = CommonHelper.GetVehicleDirection((int)data.Gps.uiHangXiang);
            model.Angle = (int)data.Gps.uiHangXiang;
            // Raw speed is in tenths, so 653 becomes 65.3 before unit conversion. The odometer is
            // divided by 1000 and the fuel by 100.
            model.Speed = CommonHelper.ConvertBySpeedUnit(data.Gps.uiSpeed / 10.0, speedUnit);
            model.MileageOrigin = CommonHelper.ConvertBySpeedUnit(data.Gps.uiLiCheng / 1000.0, speedUnit);
            model.Mileage = CommonHelper.GetMileageWithUnit(data.Gps.uiLiCheng) ?? "";
            model.Fuel = data.Gps.uiYouLiang / 100.0;
            model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") : model.Latitude + "," + model.Longitude;
            model.Spd = CommonHelper.GetSpeedWithUnitAndDirection(data.Gps.uiSpeed, speedUnit, data.Gps.uiHangXiang);
            // An invalid fix shows only an invalid marker. A valid fix shows the accumulated count
            // from CalcMileage, a slash, and the device odometer.
            var mileageStatus = model.IsDriftGps ? "(" + ResourceHelper.FindKey("InValid") + ")" :
                ResourceHelper.FindKey("MileageLabelHeader") + CommonHelper.GetMileageWithoutUnit(data.nLichengCount, speedUnit) + "/" + CommonHelper.GetMileageWithUnit(data.Gps.uiLiCheng, speedUnit);
            model.Desc = ResourceHelper.FindKey("SpeedLabelHeader") + model.Spd + "," + mileageStatus;
            model.GnssSatelliteCount = (int)data.Gps.SatNum;
            model.GnssHdop = data.Gps.HDOP / 100.0;
            model.VehicleDesc = CommonHelper.GetTrackStr(model, device);
            model.VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(model.VehicleStatus, false);
            _trackDatas.Add(model);
        }

        private void OnTemporaryPausePlay()
        {
            // Pauses the player without changing IsPlaying or _hasPaused, unlike OnPausePlayTrack.
            _eventAggregator.GetEvent<PausePlayTrackEvent>().Publish(string.Empty);
        }

        private void OnSaveTrackSetting()
        {
            // Saves colour, weight and opacity under TRACK and copies them into _appGlobalData.
            // OnLoaded reads them back from there, and ClassifyTrackPointIntoIntervals uses the
            // colour for new segments.
            _appSettingService.SetAppSetting("TRACK", "TRACK_COLOR", TrackColor);
            _appGlobalData.TrackColor = TrackColor;

            _appSettingService.SetAppSetting("TRACK", "TRACK_WEIGHT", TrackWeight.ToString());
            _appGlobalData.TrackWeight = TrackWeight;

            _appSettingService.SetAppSetting("TRACK", "TRACK_OPACITY", TrackOpacity.ToString());
            _appGlobalData.TrackOpacity = TrackOpacity;

            ShowTip(ResourceHelper.FindKey("SetGeoHeatMapParamSuccess"));
        }

        private void OnMoveToNewPosition()
        {
            // The slider value is stored as the start position even with no track. Only when
            // points exist is the player moved to it and resumed.
            _playStartIndex = ProgressValue;
            if (_trackDatas != null && _trackDatas.Any())
            {
                _eventAggregator.GetEvent<AdjustPlayTrackPositionEvent>().Publish(ProgressValue);
                IsPlaying = true;
                _eventAggregator.GetEvent<BeginPlayEvent>().Publish(true);
            }
        }

        private void OnShowDeviceDialog()
        {
            _eventAggregator.GetEvent<ShowVehicleSearchWindowEvent>().Publish("track");
        }
        private void OnShowTrackHistory()
        {
            _eventAggregator.GetEvent<ShowTrackHistoryEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// Runs every time the view loads. The trace-mode switch is turned on only for a server at
        /// or above a fixed version and with the track-merging permission; it is never turned off
        /// here.
        /// </summary>
        private void OnLoaded()
        {
            if (AppHelper.Instance.GetSvrVersion() >= 8250217 && UserPrivilegeManager.Instance.HasXmlPermission("track.TrackMerging") == true)
            {
                ShowTraceModel = true;
            }
            // An unset begin time, equal to the invalid-time constant, defaults the range to
            // today: midnight to 23:59:59.
            if (CurrentData.BeginTime == ConstDef.INVALID_GPS_TIME1)
            {
                CurrentData.BeginTime = DateTime.Now.Date;
                CurrentData.EndTime = CurrentData.BeginTime.AddDays(1).AddSeconds(-1);
            }
            // A missing or non-numeric setting keeps the current limit.
            if (int.TryParse(_appSettingService.GetAppSettingByKey("TrackSearchMaxInterval"), out var searchMaxInterval))
            {
                _maxTrackSearchInterval = searchMaxInterval;
            }
            TrackColor = _appGlobalData.TrackColor;
            TrackWeight = _appGlobalData.TrackWeight;
            TrackOpacity = _appGlobalData.TrackOpacity;
            DistanceUnitDesc = CommonHelper.GetMileageUnit(CommonHelper.GetAppSpeedUnit());
            CanUseTrackDirection = AppHelper.Instance.GetMapType() == 25; // 仅适用于百度地图
            // Without direction support the arrows are forced off, which through the
            // ShowTrackDirection setter also enables the weight control.
            if (!CanUseTrackDirection)
            {
                ShowTrackDirection = false; // 默认不显示
            }
        }

        private void OnUnloaded()
        {

        }

        /// <summary>
        /// The track, mileage, playback and map are cleared, and the success tip is shown, only
        /// when points exist. Alarm and OBD records are cleared in every case.
        /// </summary>
        private void OnDeleteTrack()
        {
            if (_trackDatas.Any())
            {
                _trackDatas?.Clear();
                Mileage = "0";
                OnStopPlayTrack();
                _eventAggregator.GetEvent<ClearTrackDataEvent>().Publish(string.Empty);
                _eventAggregator.GetEvent<ClearSpeedCurveEvent>().Publish(string.Empty);
                ShowTip(ResourceHelper.FindKey("OperateSuccess"));
            }
            _activeSafeAlarms.Clear();
            _obdDataRecords.Clear();
        }

        private void OnStopPlayTrack()
        {
            // Resets every playback flag and the slider, then tells the player to stop. Each new
            // search, import and replay begins with this call.
            HasFinish = true;
            IsPlaying = false;
            HasStop = true;
            _hasPaused = false;
            ProgressValue = 0;
            _eventAggregator.GetEvent<StopPlayTrackEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// 将GPS轨迹作为增加轨迹线的原始点
        /// </summary>
        private void OnAddTrack()
        {
            // Sends the turning points of the track to the map module as the start of a new map
            // line. With no points nothing happens.
            if (_trackDatas.Any() == false)
            {
                return;
            }
            string latitude = string.Empty;
            string longitude = string.Empty;
            // Both strings stay empty when there are fewer than three valid points or when no
            // point passes the filters, and the user then gets the no-valid-data tip.
            FormatGpsDataString(ref longitude, ref latitude);
            if (string.IsNullOrEmpty(longitude) || string.IsNullOrEmpty(latitude))
            {
                ShowTip(ResourceHelper.FindKey("NoValidTrackData"));
                return;
            }
            var marker = new MarkerJsonModel
            {
                MarkerColor = "00FF00",
                MarkerType = 4,
                Longitude = longitude,
                Latitude = latitude,
                ZoomLevel = 16,
                IsAddMapLineFromTrack = true
            };
            // The dialog receives a copy that keeps the coordinates, while the marker published
            // afterwards has them cleared. The copy must be taken before the clearing.
            var dialogMarker = new MarkerJsonModel();
            dialogMarker.MemberClone(marker);
            _eventAggregator.GetEvent<SetCurrentMapLineDataEvent>().Publish(dialogMarker);
            _eventAggregator.GetEvent<SwitchToModuleEvent>().Publish("MapModule");
            marker.Longitude = "";
            marker.Latitude = "";
            _eventAggregator.GetEvent<AddMapLineMarkerEvent>().Publish(marker);
        }

        /// <summary>
        /// 当前轨迹转为电子围栏
        /// </summary>
        private void OnSetLineToDevice()
        {
            // With a track, asks whether to turn it into a new area. Confirm opens the add-area
            // window with the track's coordinates and range; cancel or deny opens the area
            // manager. Without a track, the area manager opens directly.
            if (_trackDatas.Any())
            {
                string latitude = string.Empty;
                string longitude = string.Empty;
                FormatGpsDataString(ref longitude, ref latitude);
                if (string.IsNullOrEmpty(longitude) || string.IsNullOrEmpty(latitude))
                {
                    ShowTip(ResourceHelper.FindKey("NoValidTrackData"));
                    return;
                }
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.SimpleWindow,
                    Vm = new SimplePopupDialogViewModel
                    {
                        Title = ResourceHelper.FindKey("MessageTitle"),
                        Message = ResourceHelper.FindKey("TrackLineAddNewTip"),
                        ConfirmCommand = new Microsoft.Xaml.Behaviors.Core.ActionCommand(() =>
                        {
                            _eventAggregator.GetEvent<ShowAddAreaWindowEvent>().Publish(Tuple.Create(CurrentData.DevId, longitude, latitude, CurrentData.BeginTime, CurrentData.EndTime));
                        }),
                        CancelCommand = new Microsoft.Xaml.Behaviors.Core.ActionCommand(() =>
                        {
                            _eventAggregator.GetEvent<ShowAreaManageWindowEvent>().Publish(CurrentData.DevId);
                        }),
                        DenyCommand = new Microsoft.Xaml.Behaviors.Core.ActionCommand(() =>
                        {
                            _eventAggregator.GetEvent<ShowAreaManageWindowEvent>().Publish(CurrentData.DevId);
                        })
                    }
                });
            }
            else
            {
                _eventAggregator.GetEvent<ShowAreaManageWindowEvent>().Publish(CurrentData.DevId);
            }
        }

        /// <summary>
        /// Imports a .track (JSON) or .nmea file after the same reset a search performs. Both
        /// loaders return completed tasks, so parsing runs synchronously on the UI thread and each
        /// await resumes at once. Any other extension loads nothing and only restores the search
        /// state.
        /// </summary>
        private async void OnImportTrack()
        {
            OpenFileDialog fileDialog = new OpenFileDialog
            {
                Filter = ResourceHelper.FindKey("AllFile") + "(*.*)|*.*|" + ResourceHelper.FindKey("TrackFile") + "(*.track)|*.track|" + ResourceHelper.FindKey("NmeaFile") + "(*.nmea)|*.nmea",
                Multiselect = false,
                CheckFileExists = true,
                Title = ResourceHelper.FindKey("ImportTrack")
            };
            bool? result = fileDialog.ShowDialog(Application.Current.MainWindow);
            // A cancelled dialog returns false and nothing is reset.
            if (result.Value)
            {
                // UI处理
                LoadingText = ResourceHelper.FindKey("IsLoading");
                _isGpsLiCheng = false;
                Mileage = "0";
                OnStopPlayTrack();
                ProgressValue = 0;
                _rowIndex = 1;
                // Searching stays disabled during the import. The loader, or the fallback below,
                // re-enables it.
                CanExecute = false;
                _trackSegments.Clear();
                _trackDatas.Clear();
                _gpsDatas.Clear();
                _activeSafeAlarms.Clear();
                _obdDataRecords.Clear();
                _eventAggregator.GetEvent<ClearTrackDataEvent>().Publish(string.Empty);
                _eventAggregator.GetEvent<ClearSpeedCurveEvent>().Publish(string.Empty);
                IsBusy = true;
                //读取文件
                string ext = System.IO.Path.GetExtension(fileDialog.FileName);
                bool loaded = false;
                if (ext.Equals(".track", StringComparison.OrdinalIgnoreCase))
                {
                    loaded = await LoadJsonTrackFile(fileDialog.FileName);
                }
                else if (ext.Equals(".nmea", StringComparison.OrdinalIgnoreCase))
                {
                    loaded = await LoadNmeaTrackFile(fileDialog.FileName);
                }
                // A loaded track re-enables searching in its loader; a failed, empty or skipped
                // load does it here.
                if (!loaded)
                {
                    StopSearchTrack();
                }
                IsBusy = false;
                LoadingText = ResourceHelper.FindKey("BusySearching");
            }
        }

        /// <summary>
        /// 导出轨迹文件
        /// </summary>
        private void OnExportTrack()
        {
            // Export needs points. A playing track is paused first, then the export window
            // receives the points, the device and the range.
            if (_trackDatas.Any() == false)
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }
            if (IsPlaying)
            {
                OnPausePlayTrack();
            }
            _eventAggregator.GetEvent<ShowExportTrackDataWindowEvent>().Publish(new ExportTrackDataParam
            {
                StartTime = CurrentData.BeginTime,
                EndTime = CurrentData.EndTime,
                TrackPoints = _trackDatas,
                DevId = CurrentData.DevId
            });
        }

        private void OnExportTrackDatas(ExportTrackDataParam playload)
        {
            // Null when the device is unknown, in which case the name consists of the two times
            // only.
            string fileName = DeviceManager.Instance.Devices.FirstOrDefault(d => d.DevID == CurrentData.DevId)?.DevName;
            DataTable dt = new DataTable("TrackPoints");
            // Six localized columns, one row per point: row number, GPS time, location,
            // description, status and alarm.
            dt.Columns.AddRange(new DataColumn[] {
                new DataColumn(ResourceHelper.FindKey("TrackIndexColHeader")),
                new DataColumn(ResourceHelper.FindKey("TrackGpsTimeColHeader")),
                new DataColumn(ResourceHelper.FindKey("TrackLocationColHeader")),
                new DataColumn(ResourceHelper.FindKey("TrackDescColHeader")),
                new DataColumn(ResourceHelper.FindKey("TrackStatusColHeader")),
                new DataColumn(ResourceHelper.FindKey("TrackAlarmColHeader"))
            });
            for (int i = 0; i < playload.TrackPoints.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = playload.TrackPoints[i].RowIndex;
                row[1] = playload.TrackPoints[i].GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
                row[2] = playload.TrackPoints[i].Location;
                row[3] = playload.TrackPoints[i].Desc;
                row[4] = playload.TrackPoints[i].MonitorStatus;
                row[5] = playload.TrackPoints[i].AlarmInfo;
                dt.Rows.Add(row);
            }
            var model = new ExportModel
            {
                FileName = $"{fileName}{playload.StartTime.ToString("yyyy-MM-dd HH-mm-ss")}~{playload.EndTime.ToString("yyyy-MM-dd HH-mm-ss")}",
                Data = dt
            };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(model);
        }

        /// <summary>
        /// 暂停播放
        /// </summary>
        private void OnPausePlayTrack()
        {
            // Acts only while playing, so a second pause is ignored. _hasPaused makes the next
            // OnPlayTrack resume instead of redrawing.
            if (IsPlaying)
            {
                IsPlaying = false;
                _hasPaused = true;
                _eventAggregator.GetEvent<PausePlayTrackEvent>().Publish(string.Empty);
            }
        }

        private void OnPlayTrack()
        {
            // Requires points. On the UI thread it marks the track as playing and sends the
            // direction-arrow setting. It then resumes a paused playback, or, when not paused,
            // publishes the segments for drawing.
            if (_trackDatas.Any() == false)
            {
                ShowTip(ResourceHelper.FindKey("SearchTrackFirstTip"));
                return;
            }
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsPlaying = true;
                HasFinish = false;
                // Forces a change notification even when IsPlaying was already true.
                RaisePropertyChanged(() => IsPlaying);
                _eventAggregator.GetEvent<SetVehicleDirectionOnTrackEvent>().Publish(ShowTrackDirection ? 1 : 0);
                if (_hasPaused)
                {
                    _hasPaused = false;
                    _eventAggregator.GetEvent<BeginPlayEvent>().Publish(true);
                    return;
                }
                _eventAggregator.GetEvent<DrawTrackSegmentsEvent>().Publish(_trackSegments);
            });
        }

        private void InitDataSource()
        {
            // The spacing choices are built once; later calls return here.
            if (_hasLoaded) //防止重复加载
            {
                return;
            }
            _hasLoaded = true;
            SpacingDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name ="0", Value = "0"},
                new KeyValueModel { Name ="0.01", Value = "0.01"},
                new KeyValueModel { Name ="0.05", Value = "0.05"},
                new KeyValueModel { Name ="0.1", Value = "0.1"},
                new KeyValueModel { Name ="0.5", Value = "0.5"},
                new KeyValueModel { Name ="1", Value = "1"},
                new KeyValueModel { Name ="3", Value = "3"},
                new KeyValueModel { Name ="5", Value = "5"},
                new KeyValueModel { Name ="10", Value = "10"},
                new KeyValueModel { Name ="30", Value = "30"},
                new KeyValueModel { Name ="50", Value = "50"},
            };
        }

        /// <summary>
        /// Checks the input, resets all state, then runs the queries in a fixed order:
        /// active-safety alarms, then OBD data if enabled, then SearchTrack. Both side lists are
        /// therefore filled before AddTrackModels tries to attach their records to points.
        /// </summary>
        private void OnSearchTrack()
        {
            AfterMapLoadedAction = null;
            if (CurrentData == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(CurrentData.DevId))
            {
                ShowTip(ResourceHelper.FindKey("NoDeviceSelected"));
                return;
            }
            // The end must be strictly after the begin; equal times are rejected.
            if (CurrentData.BeginTime >= CurrentData.EndTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                return;
            }
            // With a limit of 7, a span of exactly 7 days passes and a span of 7 days and one
            // second is rejected.
            if ((CurrentData.EndTime - CurrentData.BeginTime).TotalDays > _maxTrackSearchInterval)
            {
                string tip = string.Format(ResourceHelper.FindKey("SearchTimeIntervalOutOfRange"), _maxTrackSearchInterval);
                ShowTip(tip);
                return;
            }
            // A device flagged as in arrears cannot be searched.
            if (CommonHelper.IsArrear(DeviceManager.Instance.GetDevice(CurrentData.DevId)))
            {
                ShowTip(ResourceHelper.FindKey("DevStatusDevFeeHasArrear"));
                return;
            }
            #region 轨迹查询操作

            // Same reset as the import: mileage mode, display, playback, row numbers, all lists
            // and the map. Searching stays disabled until StopSearchTrack runs.
            _isGpsLiCheng = false;
            Mileage = "0";
            OnStopPlayTrack();
            ProgressValue = 0;
            _rowIndex = 1;
            CanExecute = false; //避免重复搜索轨迹
            _trackSegments.Clear();
            _trackDatas.Clear();
            _gpsDatas.Clear();
            _activeSafeAlarms.Clear();
            _obdDataRecords.Clear();
            _eventAggregator.GetEvent<ClearTrackDataEvent>().Publish(string.Empty);
            _eventAggregator.GetEvent<ClearSpeedCurveEvent>().Publish(string.Empty);

            //查询当前轨迹对应的主动安全报警
            QueryActiveSafeAlarms(CurrentData.DevId, CurrentData.BeginTime, CurrentData.EndTime, () =>
            {
                //查询obd数据
                if (_appGlobalData.ShowObdHistoryDataInTrackMonitor)
                {
                    this.QueryObdData(CurrentData.DevId, CurrentData.BeginTime, CurrentData.EndTime, () =>
                    {
                        SearchTrack(CurrentData);
                    });
                }
                else
                {
                    SearchTrack(CurrentData);
                }
            });

            #endregion
        }

        private void ClearTraceDatial()
        {
            // Switching to history mode only stops playback; the track points stay loaded.
            OnStopPlayTrack();
        }

        /// <summary>
        /// Requests the one-day trace report for CurrentData.SelectDate and fills
        /// TrackHistoryDataSource. The list is cleared before the request so only the new day's
        /// rows appear. The timer covers a missing reply, and the failure callback restores the
        /// search state.
        /// </summary>
        private void OnSearchTraceHistory()
        {
            if (string.IsNullOrEmpty(CurrentData.DevId))
            {
                ShowTip(ResourceHelper.FindKey("NoDeviceSelected"));
                return;
            }
            TrackHistoryDataSource.Clear();
            #region 轨迹回放操作
            ShowBusyLoading();
            _seacherTimer.Start();

            var request = new TrackHistoryModelRequest
            {
                Cmd = "getTraceReport",
                DevIdno = CurrentData.DevId,
                Date = DateTimeHelper.GetDateStr(CurrentData.SelectDate)
            };
            // The request is tagged with the Crc32 of a fresh GUID.
            request.Crc32 = NewClientWpf.Util.Crc32Helper.Instance.GetCRC32Str(System.Guid.NewGuid().ToString());
            _jt808NetService.WebSocketRequest(request, (str) =>
            {
                int speedUnit = AppHelper.Instance.GetSpeedUnit();
                var distanceUnitDesc = CommonHelper.GetSpeedUnit(speedUnit);
                var mileageUnitDesc = CommonHelper.GetMileageUnit(speedUnit);
                var trackHistoryModel = JsonConvert.DeserializeObject<TrackHistoryModel>(str);
                var hourMark = "h";
                var minuteMark = "min";
                var secondMark = "s";
                if (trackHistoryModel != null && trackHistoryModel.Data != null && trackHistoryModel.Data.Count > 0)
                {
                    foreach (var item in trackHistoryModel.Data)
                    {
                        // Mileage is divided by 1000 and rounded to two places: 15678 gives 15.68,
                        // which is then converted to the display unit.
                        var mileage = Math.Round((Convert.ToInt32(item.Mileage) * 1.0) / 1000, 2);
                        var mileage_t = string.Format("{0}{1}", Math.Round(CommonHelper.ConvertBySpeedUnit(mileage, speedUnit), 2), mileageUnitDesc);
                        var maxSpeed = Convert.ToDouble(item.MaxSpeed);
                        var max_speed_t =  string.Format("{0}{1}", Math.Round(CommonHelper.ConvertBySpeedUnit(maxSpeed, speedUnit), 2), distanceUnitDesc);
                        string timeInterval = string.Empty;
                        // Duration text. At least an hour shows hours plus any non-zero minutes
                        // and seconds: 3725 s gives 1h 2min 5s. At least a minute shows minutes
                        // plus any non-zero seconds: 125 s gives 2min 5s. Anything shorter shows
                        // total seconds with a trailing space, such as 45s.
                        var ts = Convert.ToDateTime(item.EndTime) - Convert.ToDateTime(item.startTime);
                        if (ts.TotalSeconds >= 3600)
                        {
                            timeInterval += ts.Hours + hourMark;
                            // 如果分钟大于0，添加分钟
                            if (ts.Minutes > 0)
                            {
                                timeInterval += $" {ts.Minutes}{minuteMark}";
                            }
                            if (ts.Seconds > 0)
                            {
                                timeInterval += $" {ts.Seconds}{secondMark}";
                            }
                        }
                        else if (ts.TotalSeconds >= 60)
                        {
                            timeInterval += ts.Minutes + minuteMark;
                            if (ts.Seconds > 0)
                            {
                                timeInterval += $" {ts.Seconds}{secondMark}";
                            }
                        }
                        else
                        {
                            timeInterval = $"{ts.TotalSeconds}{secondMark} ";
                        }

                        string status = string.Empty;
                        status = TraceHistory.GetTraceVehicleStatus(item.State);

                        string strDes = string.Empty;
                        double lat = 0;
                        double lng = 0;
                        double lat_n = 0;
                        double lng_n = 0;
                        double x_pi = 0;
                        double y_pi = 0;
                        if (item.Position != null)
                        {
                            x_pi = item.Position.Lng;
                            y_pi = item.Position.Lat;
                            x_pi = item.Position.Lng;
                            y_pi = item.Position.Lat;
                        }

                        if (CommonHelper.IsValidPosition(lat_n, lng_n))
                        {
                            CommonHelper.FixGps(lat_n, lng_n, ref x_pi, ref y_pi);
                        }

                        // State 0 rows get the duration and the raw position in their text, and
                        // keep their coordinates for the stop marker. State 1 rows get the
                        // duration, mileage and maximum speed, and are drawn later from their
                        // Points list.
                        if (item.State == 0)
                        {
                            strDes += TraceHistory.GetTraceHistoryDes(4);
                            strDes += timeInterval;
                            strDes +=  string.Format(" {0} ({1},{2})", TraceHistory.GetTraceHistoryDes(3), item.Position.Lat, item.Position.Lng);
                            lat = y_pi;
                            lng = x_pi; 
                        }
                        else if (item.State == 1)
                        {
                            strDes += TraceHistory.GetTraceHistoryDes(0);
                            strDes += timeInterval;
                            strDes += " " + TraceHistory.GetTraceHistoryDes(1);
                            strDes += mileage_t;
                            strDes += " " + TraceHistory.GetTraceHistoryDes(2);
                            strDes += max_speed_t;
                        }

                        // Rows are added through the dispatcher, so the collection is changed only
                        // on the UI thread.
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            TrackHistoryDataSource.Add(
                            new TrackHistoryDataModel
                            {
                                Time = DateTimeHelper.GetTimeStrByStr(item.startTime),
                                TimeEnd = DateTimeHelper.GetTimeStrByStr(item.EndTime),
                                Status = status,
                                iStatus = item.State,
                                Detials = strDes,
                                Locations = item.Points,
                                StartTime = DateTimeHelper.GetDateTimeByStr(item.startTime),
                                lat = lat,
                                lng = lng
                            });
                        });
                    }
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("NoData"));
                }

                // Reached for both data and no-data replies. The failure callback goes through
                // StopSearchTrack instead.
                _seacherTimer.Stop();
                HideBusyLoading();
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
                StopSearchTrack();
            }, _searchTimeout);
            #endregion
        }

        /// <summary>
        /// Starts the actual track query for model. The WebSocket getTrace path is used when the
        /// setting read just below is missing or "1" and AppHelper.LoadJt is true; otherwise the
        /// native track API streams records to the callbacks. Both paths finish in StopSearchTrack,
        /// and start playback when points arrived.
        /// </summary>
        private void SearchTrack(PathQueryModel model)
        {
            ShowBusyLoading();
            CommonHelper.LogDebug(string.Format("search vehicle({0}) track,time interval({1:yyyy-MM-dd HH:mm:ss}—{2:yyyy-MM-dd HH:mm:ss}).", model.DevId, model.BeginTime, model.EndTime));
            #region 轨迹查询操作

            string alwaysUseMongoDbForTrackSearch = _appSettingService.GetAppSettingByKey("AlwaysUseMongoDbForTrackSearch");
            if ((string.IsNullOrEmpty(alwaysUseMongoDbForTrackSearch) || alwaysUseMongoDbForTrackSearch == "1") && AppHelper.LoadJt)
            {
                _seacherTimer.Start();
                bool isCompress = UserPrivilegeManager.Instance.HasXmlPermission("track.useCompressTrack"); //使用压缩的轨迹数据
                // TimeInterval carries ParkTime, the same minimum gap in minutes that
                // AddTrackModels then enforces on the reply.
                var request = new AreaSearchSingleVehicleRequestModel
                {
                    Cmd = "getTrace",
                    DevIdno = model.DevId,
                    StartTime = model.BeginTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    EndTime = model.EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    AreaLimit = 0,
                    IsCompress = isCompress ? 1 : 0,
                    TimeInterval = CurrentData.ParkTime
                };
                request.Crc32 = NewClientWpf.Util.Crc32Helper.Instance.GetCRC32Str(System.Guid.NewGuid().ToString());
                _jt808NetService.WebSocketRequest(request, (str) =>
                {
                    // Any reply cancels the timeout, an empty one included.
                    _seacherTimer.Stop();
                    if (string.IsNullOrEmpty(str))
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            ShowTip(ResourceHelper.FindKey("SearchFailed"));
                            StopSearchTrack();
                        });
                        return;
                    }
                    JObject jsonObject = JsonConvert.DeserializeObject<JObject>(str);
                    // A non-zero status counts as a failed search.
                    var status = jsonObject.GetToken<int>("$.status");
                    if (status != 0)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            ShowTip(ResourceHelper.FindKey("SearchFailed"));
                            StopSearchTrack();
                        });
                        return;
                    }
                    // Resets the filter base to the start of the range before any point is built.
                    _baseTime = model.BeginTime;
                    //修正最小间隔点，过滤短时间内的点
                    AddTrackModels(jsonObject);
                    // The JSON tree is emptied and dropped once the points are built.
                    if (jsonObject != null)
                    {
                        jsonObject.RemoveAll();
                    }
                    jsonObject = null;
                    // The points are cached to disk as TrackCacheModel copies. OnPlayTrackHistory
                    // can replay such a file later.
                    SaveGpsDataToLocalFile(_trackDatas.Select(t =>
                    {
                        var cacheModel = new TrackCacheModel();
                        cacheModel.DiffMemberClone(t);
                        return cacheModel;
                    }).ToList());
                    ShowTrackDataInMonitorList();
                    GC.Collect();
                    // Only GPS-valid points count towards the total. The mileage, the busy flag
                    // and auto-play run on the dispatcher.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        //只统计GPS有效的点的距离。
                        var validDatas = _trackDatas.Where(t => t.IsGpsValid).ToList();
                        CalcMileage(validDatas);
                        validDatas.Clear();
                        IsBusy = false;
                        StopSearchTrack();
                        if (_trackDatas.Count > 0)
                        {
                            OnPlayTrack();
                        }
                    });
                    // The tip depends on whether any point survived the filtering.
                    ShowTip(_trackDatas.Count > 0 ? ResourceHelper.FindKey("SearchSuccess") : ResourceHelper.FindKey("NoTrackDataFound"));
                }, () =>
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                    StopSearchTrack();
                }, _searchTimeout);
                return;
            }

            // The native query type depends on the track.filter permission.
            int type = UserPrivilegeManager.Instance.HasXmlPermission("track.filter") ? 5 : 1;
            // Opens a handle, sets the optional receive timeout, registers the three callbacks
            // with a handle for this instance, and starts the query. The distance is converted to
            // metres and ParkTime from minutes to seconds.
            _networkService.VTOpenVehiTrack(ref _trackHandle);
            //设置超时时间
            if (_searchTimeout > 0)
            {
                _networkService.VTSetVTrackSetLastRecvTimeout(_trackHandle, (int)_searchTimeout);
            }
            _networkService.VTSetVTrackMsgCB(_trackHandle, this.GetHandle(), _trackMsgCb);
            _networkService.VTSetVTrackDataCB(_trackHandle, this.GetHandle(), _trackDataCb);
            _networkService.VTSetVTrackCountCB(_trackHandle, this.GetHandle(), _trackCountCb);
            _networkService.VTStartVehiTrack(_trackHandle, model.DevId,
                SYSTEMTIME.GetInstance(model.BeginTime),
                SYSTEMTIME.GetInstance(model.EndTime),
                type,
                GetDistanceBySpeedUnit(CurrentData.Distance),
                CurrentData.ParkTime * 60);

            #endregion
        }

        /// <summary>
        /// MileageSum is built as a running total by CalcMileage(TrackModel, …) or the NMEA import,
        /// so the largest value is the total over the points given. An empty list leaves Mileage
        /// unchanged.
        /// </summary>
        private void CalcMileage(List<TrackModel> trackPoints)
        {
            // MileageSum is stored unconverted, so the conversion to the display unit happens
            // here. The result is rounded to two places and written on the UI thread.
            if (trackPoints.Any())
            {
                double mileage = 0;
                mileage = trackPoints.Max(t => t.MileageSum);
                mileage = CommonHelper.ConvertBySpeedUnit(mileage, AppHelper.Instance.GetSpeedUnit());
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    Mileage = GetMileageWithOutUnit(mileage.ToString("f2")).ToString(CultureInfo.InvariantCulture);
                });
            }
        }

        /// <summary>
        /// Removes the unit text, if any, and rounds to two places; a null unit is treated as
        /// empty. "12.35" gives 12.35.
        /// </summary>
        private double GetMileageWithOutUnit(string mileage)
        {
            if (DistanceUnitDesc == null)
            {
                DistanceUnitDesc = "";
            }
            return Math.Round((mileage.Replace(DistanceUnitDesc, "")).ToDouble(), 2);
        }

        /// <summary>
        /// Turns a server reply into TrackModel points appended to _trackDatas. Records are sorted,
        /// the first two fix the upload interval used to match alarms and OBD records, and records
        /// closer than ParkTime minutes to the last kept one are skipped. A null reply adds
        /// nothing.
        /// </summary>
        private void AddTrackModels(JObject jsonObject)
        {
            var traceResponse = JsonToTraceResponseModel(jsonObject);
            if (traceResponse == null)
            {
                return;
            }
            var speedUnit = AppHelper.Instance.GetSpeedUnit();
            // Sorted by the datetime string, which follows time order only while every record uses
            // the same fixed-width format.
            var list = traceResponse.TraceModels.OrderBy(x => x.Datetime).ToList();
            int prevTrackSegmentType = ClassifyNone;
            TrackSegmentModel prevTrackSeg = null;
            // Upload interval in seconds, used when fewer than two records exist.
            double timeInterval = 30;
            for (int i = 0; i < traceResponse.TraceModels.Count; i++)
            {
                TraceModel traceModel = list[i];
                if (i == 1)
                {//获取上传时间间隔
                    // The gap between the first two sorted records sets the interval, even if the
                    // second record is later skipped. Records 10 s apart give 10; a zero gap falls
                    // back to 30.
                    TimeSpan ts = list[1].Datetime.ToDateTime() - list[0].Datetime.ToDateTime();
                    timeInterval = ts.TotalSeconds;
                    if (timeInterval == 0)
                    {
                        timeInterval = 30;
                    }
                }

                if (i > 0)
                {
                    // 暂时解决GPS 为0的情况，以前额做法是修正为小于时间间隔阈值的前一个有效点，现在解决方案是丢弃。
                    if (DateTime.TryParse(list[i].Datetime, out var dtTrack) == false)
                    {
                        continue;
                    }
                    // Minimum-gap filter. With ParkTime 2 and a base of 10:00:00, a record at
                    // 10:01:30 is skipped and one at 10:02:10 is kept and becomes the new base.
                    // ParkTime 0 keeps every parsable record at or after the base.
                    TimeSpan timeSpan = dtTrack - _baseTime;
                    if (timeSpan.TotalMinutes < CurrentData.ParkTime)
                    {
                        continue;
                    }
                    _baseTime = dtTrack;
                }
                else
                {
                    // The first record is always kept and sets the base.
                    _baseTime = Convert.ToDateTime(list[0].Datetime);
                }

                TrackModel model = new TrackModel
                {
                    DevId = traceModel.DevIDNO,
                    RowIndex = _rowIndex++,
                    IsbBatch = traceModel.IsbBatch,
                };
                model.GpsTime = DateTime.Parse(traceModel.Datetime);

                bool isValid = IsValidGps(traceModel);
                model.IsDriftGps = !isValid;
                model.IsDuplicatePoint = _trackDatas.Exists(t => t.GpsTime == model.GpsTime);//判断是否为重复点
                model.AddrRequestId = Crc32Helper.Instance.GenerateUniqueId();
                // A speed below 0.01 counts as stationary.
                var isParking = Math.Abs(traceModel.Speed) < 0.01;
                if (traceModel.Loc != null)
                {
                    //要进行坐标转换
                    double lat = traceModel.Loc.Lng;
                    double lng = traceModel.Loc.Lat;
                    CommonHelper.FixGps(traceModel.Loc.Lng, traceModel.Loc.Lat,
                        ref lat, ref lng);
                    // The Origin fields keep the uncorrected coordinates, which the distance code
                    // and FormatGpsDataString use. Longitude and Latitude hold the FixGps result
                    // as six-decimal strings with a dot.
                    model.LongitudeOrigin = traceModel.Loc.Lng;
                    model.LatitudeOrigin = traceModel.Loc.Lat;
                    model.Longitude = string.Format("{0:f6}", lat).ReplaceCommaToDot();
                    model.Latitude = string.Format("{0:f6}", lng).ReplaceCommaToDot();
                    model.IsGpsValid = isValid;
                }
                model.Angle = traceModel.Angle;
                model.VehiDirection = CommonHelper.GetVehicleDirection(traceModel.Angle);
                model.Speed = CommonHelper.ConvertBySpeedUnit(traceModel.Speed, speedUnit);
                //GPS 累积里程坑太多了，这里直接用差值法计算里程
                model.MileageOrigin = traceModel.Mileage;
                model.Mileage = CommonHelper.GetMileageWithUnit(traceModel.Mileage, speedUnit);
                // Called before the point is appended, so the last item of _trackDatas is still
                // the previous kept point.
                CalcMileage(model, traceResponse.TraceModels, _trackDatas, traceModel);
                model.Fuel = traceModel.Fuel;
                model.Spd = CommonHelper.GetSpeedWithUnitAndDirection((uint)(traceModel.Speed * 10), speedUnit, (uint)traceModel.Angle);
                string mileageStatus = ResourceHelper.FindKey("MileageLabelHeader") + model.Mileage;
                // Logistics records with a serial number show that number instead of speed and
                // mileage.
                model.Desc = string.IsNullOrEmpty(traceModel.SerialNumber)
                    ? ResourceHelper.FindKey("SpeedLabelHeader") + model.Spd + "," + mileageStatus
                    : ResourceHelper.FindKey("LogisticsSerialNum") + ':' + traceModel.SerialNumber;

                if (traceModel.IvmsTemperatureSensors != null)
                {
                    model.TempSensors = new short[]
                    {
                        traceModel.IvmsTemperatureSensors.Sensor0,
                        traceModel.IvmsTemperatureSensors.Sensor1,
                        traceModel.IvmsTemperatureSensors.Sensor2,
                        traceModel.IvmsTemperatureSensors.Sensor3
                    };
                }

                var device = DeviceManager.Instance.GetDevice(model.DevId);
                if (device != null)
                {
                    model.Id = device.nID;
                    model.VehicleIconIndex = device.VehicleIcon;
                    model.VehicleNo = device.DevName;
                    // An alarm is attached only when it is the latest one strictly before this
                    // point and at most one upload interval earlier. It is then removed so no
                    // later point repeats it. With a 30 s interval, an alarm 20 s before the point
                    // is attached and one 40 s before is not.
                    double by = timeInterval;//此为上传时间间隔
                    var safeAlarm = _activeSafeAlarms.FindLast(r => r.AlarmTime < model.GpsTime);
                    string activeSafeAlarmType = "";
                    if (safeAlarm != null)
                    {
                        TimeSpan ts = model.GpsTime - safeAlarm.AlarmTime;
                        if (ts.TotalSeconds <= by)
                        {
                            activeSafeAlarmType = safeAlarm.AlarmType;
                            _activeSafeAlarms.Remove(safeAlarm);
                        }
                    }
                    // Exactly one status family is used, tested in this order: TrackStatus,
                    // IvmsStatus, TaxiStatus, then a logistics serial number. A point matching
                    // none, or whose device is unknown, keeps only the fields set above.
                    if (traceModel.TrackStatus != null)
                    {
                        model.AlarmInfo = VehicleStatusHelper.GetTrackJtAlarmInfo(traceModel, device);
                        model.AlarmInfo = model.AlarmInfo.Append(activeSafeAlarmType, ',');
                        model.IsParking = isParking;
                        // While this record and the previous raw record are both stationary,
                        // parking time is the gap between them plus the previous record's
                        // ParkingTime: 30 s after a record with 60 gives 90. This value feeds the
                        // icon and jtStatus; ParkingTime is then replaced by the server value
                        // further down.
                        if (model.IsParking && i > 0 && Math.Abs(list[i - 1].Speed) < 0.01)
                        {
                            DateTime dateTime1 = DateTime.Parse(list[i - 1].Datetime);
                            DateTime dateTime2 = DateTime.Parse(traceModel.Datetime);
                            model.ParkingTime = (int)((dateTime2 - dateTime1).TotalSeconds + list[i - 1].ParkingTime);
                        }
                        // The odometer is marked usable in the status only for device type 12.
                        var isMileageValid = device.DevType == 12;
                        var jtStatus = VehicleStatusHelper.GetJtVehicleStatusFromTraceModel(traceModel, device, isParking, model.ParkingTime, speedUnit, isMileageValid);
                        //依据报警信息设置车辆状态
                        model.VehicleStatus = DeviceManager.Instance.GetTrackVehicleStatusIcon(isParking, model.AlarmInfo, model.ParkingTime, jtStatus.IsAccNormal, model.IsGpsValid);
                        model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") :
                            string.Format("{0:f6},{1:f6}", traceModel.Loc.Lat, traceModel.Loc.Lng);
                        jtStatus.Longitude = model.LongitudeOrigin;
                        jtStatus.Latitude = model.LatitudeOrigin;
                        jtStatus.Location = model.Location;
                        //处理OBD数据
                        var obdModel = _obdDataRecords.FindLast(r => r.ReportTime <= model.GpsTime);
                        if (obdModel != null)
                        {
                            TimeSpan ts = model.GpsTime - obdModel.ReportTime;
                            if (ts.TotalSeconds <= by)
                            {
                                model.ObdStatus = obdModel.ObdData;
                                jtStatus.ObdStatus = obdModel.ObdData;//通过后端OBd数据覆盖前端OBD数据
                                _obdDataRecords.Remove(obdModel);
                            }
                        }
                        model.Status = VehicleStatusHelper.GetTrackMapVehicleStatus(jtStatus, device);
                        model.MonitorStatus = model.Status;
                        if (traceModel.GSensorSataus != null)
                        {
                            string gsensorStatus = string.Format(", GSensor: x={0} y={1} z={2}", traceModel.GSensorSataus.xAccValue,
                                traceModel.GSensorSataus.yAccValue, traceModel.GSensorSataus.zAccValue);
                            model.MonitorStatus += gsensorStatus;
                            model.Status += gsensorStatus;
                        }
                        model.JtStatus = jtStatus;
                        model.VehicleDesc = CommonHelper.GetJtVehicleStatusDesc(jtStatus, string.Empty, device);
                        // From here on, the server's parking time decides IsParking and the
                        // stopped-status text.
                        model.ParkingTime = (int)traceModel.ParkingTime;
                        model.IsParking = traceModel.ParkingTime != 0;
                        model.ParkingTimeStatus = VehicleStatusHelper.GetJtVehicleStoppedStatus(model.IsParking, model.ParkingTime);
                        jtStatus = null;
                        if (model.IsParking)
                        {
                            model.Desc += "," + model.ParkingTimeStatus;
                        }
                    }
                    else if (traceModel.IvmsStatus != null)
                    {
                        model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") :
                            model.Latitude + "," + model.Longitude;

                        // Ten status words passed positionally to the IVMS helpers, in this fixed
                        // order.
                        uint[] allStatusValues = new uint[]
                        {
                                    traceModel.IvmsStatus.Status0,
                                    traceModel.IvmsStatus.Status1,
                                    traceModel.IvmsStatus.Status2,
                                    traceModel.IvmsStatus.Status3,
                                    traceModel.IvmsStatus.EnableStatus,
                                    traceModel.IvmsStatus.ExtStatus0,
                                    traceModel.IvmsStatus.ExtStatus1,
                                    traceModel.IvmsStatus.ExtDiskStatus,
                                    traceModel.IvmsStatus.ExtIoStatus,
                                    traceModel.IvmsStatus.ExtDiskType
                        };
                        model.GnssSatelliteCount = traceModel.GnssSatelliteCount;
                        model.GnssHdop = traceModel.GnssHdop;
                        model.Iccid = traceModel.Iccid;
                        model.ObdStatus = VehicleStatusHelper.GetObdStatusDesc(VehicleStateDto.ConvertOBD(traceModel.ObdStatus));
                        bool isTag767Alarm = false;
                        model.AlarmInfo = CommonHelper.GetIvmsTrackAlarmInfo(allStatusValues, device.DiskType, traceModel.Speed, device, traceModel.IvmsStatus.IvmsAlarm, model, ref isTag767Alarm);
                        // When the IVMS helper sets isTag767Alarm, the active-safety alarm is not
                        // appended.
                        if (isTag767Alarm == false)
                        {
                            model.AlarmInfo = model.AlarmInfo.Append(activeSafeAlarmType, ',');
                        }

                        model.ParkingTime = (int)traceModel.ParkingTime;

                        model.ParkingTimeStatus = VehicleStatusHelper.GetVehicleStoppedStatus(allStatusValues, 1, (int)traceModel.ParkingTime, model.IsGpsValid);//2是指统计时间类型为每次上传,1应该对应统计停止时间，只计每次上传的时间
                        model.Status = VehicleStatusHelper.GetIvmsTrackMapVehicleStatus(device, traceModel, allStatusValues, model.IsGpsValid, model);
                        model.HasHdop = traceModel.HasHdop;
                        model.HdopInfo = VehicleStatusHelper.GetTrackHdopInfo(traceModel);
                        var temperatureSensorStatus = VehicleStatusHelper.GetTemperatureSensorStatus(traceModel.IvmsTemperatureSensors == null ? null : new short[]
                        {
                            traceModel.IvmsTemperatureSensors.Sensor0,
                            traceModel.IvmsTemperatureSensors.Sensor1,
                            traceModel.IvmsTemperatureSensors.Sensor2,
                            traceModel.IvmsTemperatureSensors.Sensor3
                        },device);
                        model.MonitorStatus = (new List<string>() { model.HdopInfo, model.Status, temperatureSensorStatus,model.ObdStatus }).JoinTogether(',');
                        model.VehicleStatus = DeviceManager.Instance.GetTrackVehicleStatusIcon(allStatusValues, model.AlarmInfo, model.IsGpsValid, traceModel.ParkingTime);
                        model.IsParking = traceModel.ParkingTime != 0;
                        if (traceModel.GSensorSataus != null)
                        {
                            string gsensorStatus = string.Format(", GSensor: x={0} y={1} z={2}", traceModel.GSensorSataus.xAccValue,
                                traceModel.GSensorSataus.yAccValue, traceModel.GSensorSataus.zAccValue);
                            model.MonitorStatus += gsensorStatus;
                            model.Status += gsensorStatus;
                        }

                        model.VehicleDesc = CommonHelper.GetTrackStr(model, device);
                    }
                    else if (traceModel.TaxiStatus != null)
                    {
                        model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") :
                            model.Latitude + "," + model.Longitude;
                        model.GnssSatelliteCount = traceModel.GnssSatelliteCount;
                        model.GnssHdop = traceModel.GnssHdop;
                        model.Iccid = traceModel.Iccid;
                        model.AlarmInfo = CommonHelper.GetTaxiTrackVehicleAlarmInfo(traceModel);
                        model.AlarmInfo = model.AlarmInfo.Append(activeSafeAlarmType, ',');
                        model.Status = VehicleStatusHelper.GetTaxiVehicleStatus(traceModel);
                        model.MonitorStatus = model.Status;
                        model.VehicleStatus = DeviceManager.Instance.GetTaxiTrackVehicleStatusIcon(model.AlarmInfo, isParking, model.IsGpsValid, traceModel.TaxiStatus.AccOn, traceModel.ParkingTime);
                        // Icon codes 9 and 10 are treated as parking.
                        model.IsParking = model.VehicleStatus == 9 || model.VehicleStatus == 10;
                        model.ParkingTimeStatus = VehicleStatusHelper.GetVehicleStoppedTime(isParking, traceModel.TaxiStatus.AccOn, device.IOnline, (int)traceModel.ParkingTime, model.IsGpsValid);
                        if (traceModel.GSensorSataus != null)
                        {
                            string gsensorStatus = string.Format(", GSensor: x={0} y={1} z={2}", traceModel.GSensorSataus.xAccValue,
                                traceModel.GSensorSataus.yAccValue, traceModel.GSensorSataus.zAccValue);
                            model.MonitorStatus += gsensorStatus;
                            model.Status += gsensorStatus;
                        }
                        model.VehicleDesc = CommonHelper.GetTrackStr(model, device);
                    }
                    else if (traceModel.SerialNumber.IsNotNullAndEmpty())
                    {
                        model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") :
                            string.Format("{0:f6},{1:f6}", traceModel.Loc.Lat, traceModel.Loc.Lng);
                        model.AlarmInfo = CommonHelper.GetLogisticsAlarmInfo(traceModel.OperType, traceModel.WarnType);
                        // Logistics points get icon 3 when they have an alarm and 0 otherwise.
                        model.VehicleStatus = model.AlarmInfo.IsNotNullAndEmpty() ? 3 : 0;
                        model.SerialNum = traceModel.SerialNumber;
                        model.LockStatus = CommonHelper.GetLogisticsLockStatus(traceModel.OperType);
                        model.LockStatusDesc = CommonHelper.GetLogisticsLockStatusDesc(traceModel.OperType);

                        var statuses = new List<string>
                        {
                            string.Format("{0}:{1}%", ResourceHelper.FindKey("LogisticsElectricity"), traceModel.Electricity)
                        };
                        if (model.LockStatusDesc.IsNotNullAndEmpty())
                        {
                            statuses.Add(ResourceHelper.FindKey("LogisticsLockStatus") + model.LockStatusDesc);
                        }
                        model.MonitorStatus = statuses.JoinTogether(',');
                        if (traceModel.GSensorSataus != null)
                        {
                            string gsensorStatus = string.Format(", GSensor: x={0} y={1} z={2}", traceModel.GSensorSataus.xAccValue,
                                traceModel.GSensorSataus.yAccValue, traceModel.GSensorSataus.zAccValue);
                            model.MonitorStatus += gsensorStatus;
                            model.Status += gsensorStatus;
                        }
                        model.VehicleDesc = CommonHelper.GetLogisticsTrackHtml(traceModel, device);
                    }
                }

                // Runs for every kept point, whether or not the device is known. The point is then
                // appended and placed in a segment.
                model.VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(model.VehicleStatus, traceModel.IsbBatch);
                _trackDatas.Add(model);
                //分类处理
                prevTrackSegmentType = ClassifyTrackPointIntoIntervals(model, prevTrackSegmentType, _trackSegments, ref prevTrackSeg);
            }
            list?.Clear();
        }

        /// <summary>
        /// Loads a .track file: JSON with a DevInfo object and the same data and isCompress layout
        /// as a getTrace reply. It follows AddTrackModels but matches no alarms or OBD records,
        /// sets no duplicate flag, adds no G-sensor text, and takes IVMS parking from the icon. Any
        /// exception, including Min on an empty data array, returns false.
        /// </summary>
        private Task<bool> LoadJsonTrackFile(string filePath)
        {
            try
            {
                string data = File.ReadAllText(filePath, Encoding.UTF8);
                if (string.IsNullOrEmpty(data))
                {
                    return Task.FromResult(false);
                }
                JObject jsonObj = JsonConvert.DeserializeObject<JObject>(data);
                var device = DeviceDto.ConvertJsonDto(jsonObj.SelectToken("DevInfo"));
                var traceResponse = JsonToTraceResponseModel(jsonObj);
                if (traceResponse == null)
                {
                    return Task.FromResult(false);
                }
                var speedUnit = AppHelper.Instance.GetSpeedUnit();
                var list = traceResponse.TraceModels.OrderBy(x => x.Datetime).ToList();
                int prevTrackSegmentType = ClassifyNone;
                TrackSegmentModel prevTrackSeg = null;
                double timeInterval = 30;

                // The file's own time span becomes the current range, so later caching, export and
                // area creation use it.
                DateTime beginTime = traceResponse.TraceModels.Min(t => t.Datetime.ToDateTime());
                DateTime endTime = traceResponse.TraceModels.Max(t => t.Datetime.ToDateTime());
                CurrentData.DevId = device.DevID;
                CurrentData.BeginTime = beginTime;
                CurrentData.EndTime = endTime;
                _baseTime = beginTime;
                for (int i = 0; i < traceResponse.TraceModels.Count; i++)
                {
                    TraceModel traceModel = list[i];
                    if (i == 1)
                    {//获取上传时间间隔
                        TimeSpan ts = list[1].Datetime.ToDateTime() - list[0].Datetime.ToDateTime();
                        timeInterval = ts.TotalSeconds;
                    }

                    // Same minimum-gap filter as AddTrackModels, using CurrentData.ParkTime.
                    if (i > 0)
                    {
                        // 暂时解决GPS 为0的情况，以前额做法是修正为小于时间间隔阈值的前一个有效点，现在解决方案是丢弃。
                        if (DateTime.TryParse(list[i].Datetime, out var dtTrack) == false)
                        {
                            continue;
                        }
                        TimeSpan timeSpan = dtTrack - _baseTime;
                        if (timeSpan.TotalMinutes < CurrentData.ParkTime)
                        {
                            continue;
                        }
                        _baseTime = dtTrack;
                    }
                    else
                    {
                        _baseTime = Convert.ToDateTime(list[0].Datetime);
                    }

                    TrackModel model = new TrackModel
                    {
                        DevId = traceModel.DevIDNO,
                        RowIndex = _rowIndex++,
                        IsbBatch = traceModel.IsbBatch,
                    };

                    bool isValid = IsValidGps(traceModel);
                    model.IsDriftGps = !isValid;
                    model.AddrRequestId = Crc32Helper.Instance.GenerateUniqueId();
                    var isParking = Math.Abs(traceModel.Speed) < 0.01;
                    if (traceModel.Loc != null)
                    {
                        //要进行坐标转换
                        double lat = traceModel.Loc.Lng;
                        double lng = traceModel.Loc.Lat;
                        CommonHelper.FixGps(traceModel.Loc.Lng, traceModel.Loc.Lat,
                            ref lat, ref lng);
                        model.LongitudeOrigin = traceModel.Loc.Lng;
                        model.LatitudeOrigin = traceModel.Loc.Lat;
                        model.Longitude = string.Format("{0:f6}", lat).ReplaceCommaToDot();
                        model.Latitude = string.Format("{0:f6}", lng).ReplaceCommaToDot();
                        model.IsGpsValid = isValid;
                    }
                    model.GpsTime = DateTime.Parse(traceModel.Datetime);
                    model.Angle = traceModel.Angle;
                    model.VehiDirection = CommonHelper.GetVehicleDirection(traceModel.Angle);
                    model.Speed = CommonHelper.ConvertBySpeedUnit(traceModel.Speed, speedUnit);
                    //GPS 累积里程坑太多了，这里直接用差值法计算里程
                    model.MileageOrigin = traceModel.Mileage;
                    model.Mileage = CommonHelper.GetMileageWithUnit(traceModel.Mileage, speedUnit);
                    CalcMileage(model, traceResponse.TraceModels, _trackDatas, traceModel);
                    model.Fuel = traceModel.Fuel;
                    model.Spd = CommonHelper.GetSpeedWithUnitAndDirection((uint)(traceModel.Speed * 10), speedUnit, (uint)traceModel.Angle);
                    string mileageStatus = ResourceHelper.FindKey("MileageLabelHeader") + model.Mileage;
                    model.Desc = string.IsNullOrEmpty(traceModel.SerialNumber)
                    ? ResourceHelper.FindKey("SpeedLabelHeader") + model.Spd + "," + mileageStatus
                    : ResourceHelper.FindKey("LogisticsSerialNum") + ':' + traceModel.SerialNumber;

                    if (traceModel.IvmsTemperatureSensors != null)
                    {
                        model.TempSensors = new short[]
                        {
                        traceModel.IvmsTemperatureSensors.Sensor0,
                        traceModel.IvmsTemperatureSensors.Sensor1,
                        traceModel.IvmsTemperatureSensors.Sensor2,
                        traceModel.IvmsTemperatureSensors.Sensor3
                        };
                    }

                    // device is built from the file's DevInfo rather than looked up in
                    // DeviceManager.
                    if (device != null)
                    {
                        model.Id = device.nID;
                        model.VehicleIconIndex = device.VehicleIcon;
                        model.VehicleNo = device.DevName;
                        //报警信息
                        if (traceModel.TrackStatus != null)
                        {
                            model.AlarmInfo = VehicleStatusHelper.GetTrackJtAlarmInfo(traceModel, device);
                            model.IsParking = isParking;
                            if (model.IsParking && i > 0 && Math.Abs(list[i - 1].Speed) < 0.01)
                            {
                                DateTime dateTime1 = DateTime.Parse(list[i - 1].Datetime);
                                DateTime dateTime2 = DateTime.Parse(traceModel.Datetime);
                                model.ParkingTime = (int)((dateTime2 - dateTime1).TotalSeconds + list[i - 1].ParkingTime);
                            }
                            var isMileageValid = device.DevType == 12;
                            var jtStatus = VehicleStatusHelper.GetJtVehicleStatusFromTraceModel(traceModel, device, isParking, model.ParkingTime, speedUnit, isMileageValid);
                            //依据报警信息设置车辆状态
                            model.VehicleStatus = DeviceManager.Instance.GetTrackVehicleStatusIcon(isParking, model.AlarmInfo, model.ParkingTime, jtStatus.IsAccNormal, model.IsGpsValid);
                            model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") :
                                string.Format("{0:f6},{1:f6}", traceModel.Loc.Lat, traceModel.Loc.Lng);
                            jtStatus.Longitude = model.LongitudeOrigin;
                            jtStatus.Latitude = model.LatitudeOrigin;
                            jtStatus.Location = model.Location;
                            model.Status = VehicleStatusHelper.GetTrackMapVehicleStatus(jtStatus, device);
                            model.MonitorStatus = model.Status;
                            model.JtStatus = jtStatus;
                            model.VehicleDesc = CommonHelper.GetJtVehicleStatusDesc(jtStatus, string.Empty, device);
                            model.ParkingTimeStatus = VehicleStatusHelper.GetJtVehicleStoppedStatus(model.IsParking, model.ParkingTime);
                            jtStatus = null;
                            if (model.IsParking)
                            {
                                model.Desc += "," + model.ParkingTimeStatus;
                            }
                        }
                        else if (traceModel.IvmsStatus != null)
                        {
                            model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") :
                                model.Latitude + "," + model.Longitude;

                            uint[] allStatusValues = new uint[]
                            {
                                traceModel.IvmsStatus.Status0,
                                traceModel.IvmsStatus.Status1,
                                traceModel.IvmsStatus.Status2,
                                traceModel.IvmsStatus.Status3,
                                traceModel.IvmsStatus.EnableStatus,
                                traceModel.IvmsStatus.ExtStatus0,
                                traceModel.IvmsStatus.ExtStatus1,
                                traceModel.IvmsStatus.ExtDiskStatus,
                                traceModel.IvmsStatus.ExtIoStatus,
                                traceModel.IvmsStatus.ExtDiskType
                            };
                            model.GnssSatelliteCount = traceModel.GnssSatelliteCount;
                            model.GnssHdop = traceModel.GnssHdop;
                            model.Iccid = traceModel.Iccid;
                            bool isTag767Alarm = false;
                            model.AlarmInfo = CommonHelper.GetIvmsTrackAlarmInfo(allStatusValues, device.DiskType, traceModel.Speed, device, traceModel.IvmsStatus.IvmsAlarm, model, ref isTag767Alarm);
                            model.Status = VehicleStatusHelper.GetIvmsTrackMapVehicleStatus(device, traceModel, allStatusValues, model.IsGpsValid, model);
                            model.HasHdop = traceModel.HasHdop;
                            model.HdopInfo = VehicleStatusHelper.GetTrackHdopInfo(traceModel);
                            var temperatureSensorStatus = VehicleStatusHelper.GetTemperatureSensorStatus(traceModel.IvmsTemperatureSensors == null ? null : new short[]
                            {
                                traceModel.IvmsTemperatureSensors.Sensor0,
                                traceModel.IvmsTemperatureSensors.Sensor1,
                                traceModel.IvmsTemperatureSensors.Sensor2,
                                traceModel.IvmsTemperatureSensors.Sensor3
                            }, device);
                            model.MonitorStatus = (new List<string>() { model.HdopInfo, model.Status, temperatureSensorStatus }).JoinTogether(',');
                            model.VehicleStatus = DeviceManager.Instance.GetTrackVehicleStatusIcon(allStatusValues, model.AlarmInfo, model.IsGpsValid, traceModel.ParkingTime);
                            model.IsParking = model.VehicleStatus == 9 || model.VehicleStatus == 10;
                            model.ParkingTimeStatus = VehicleStatusHelper.GetVehicleStoppedTime(allStatusValues, device.IOnline, (int)traceModel.ParkingTime, model.IsGpsValid);
                            model.VehicleDesc = CommonHelper.GetTrackStr(model, device);
                        }
                        else if (traceModel.TaxiStatus != null)
                        {
                            model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") :
                                model.Latitude + "," + model.Longitude;
                            model.GnssSatelliteCount = traceModel.GnssSatelliteCount;
                            model.GnssHdop = traceModel.GnssHdop;
                            model.Iccid = traceModel.Iccid;
                            model.AlarmInfo = CommonHelper.GetTaxiTrackVehicleAlarmInfo(traceModel);
                            model.Status = VehicleStatusHelper.GetTaxiVehicleStatus(traceModel);
                            model.MonitorStatus = model.Status;
                            model.VehicleStatus = DeviceManager.Instance.GetTaxiTrackVehicleStatusIcon(model.AlarmInfo, isParking, model.IsGpsValid, traceModel.TaxiStatus.AccOn, traceModel.ParkingTime);
                            model.IsParking = model.VehicleStatus == 9 || model.VehicleStatus == 10;
                            model.ParkingTimeStatus = VehicleStatusHelper.GetVehicleStoppedTime(isParking, traceModel.TaxiStatus.AccOn, device.IOnline, (int)traceModel.ParkingTime, model.IsGpsValid);
                            model.VehicleDesc = CommonHelper.GetTrackStr(model, device);
                        }
                        else if (traceModel.SerialNumber.IsNotNullAndEmpty())
                        {
                            model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") :
                                string.Format("{0:f6},{1:f6}", traceModel.Loc.Lat, traceModel.Loc.Lng);
                            model.AlarmInfo = CommonHelper.GetLogisticsAlarmInfo(traceModel.OperType, traceModel.WarnType);
                            model.VehicleStatus = model.AlarmInfo.IsNotNullAndEmpty() ? 3 : 0;
                            model.SerialNum = traceModel.SerialNumber;
                            model.LockStatus = CommonHelper.GetLogisticsLockStatus(traceModel.OperType);
                            model.LockStatusDesc = CommonHelper.GetLogisticsLockStatusDesc(traceModel.OperType);

                            var statuses = new List<string>
                            {
                                string.Format("{0}:{1}%", ResourceHelper.FindKey("LogisticsElectricity"), traceModel.Electricity)
                            };
                            if (model.LockStatusDesc.IsNotNullAndEmpty())
                            {
                                statuses.Add(ResourceHelper.FindKey("LogisticsLockStatus") + model.LockStatusDesc);
                            }
                            model.MonitorStatus = statuses.JoinTogether(',');
                            model.VehicleDesc = CommonHelper.GetLogisticsTrackHtml(traceModel, device);
                        }
                    }

                    model.VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(model.VehicleStatus, traceModel.IsbBatch);
                    _trackDatas.Add(model);
                    //分类处理
                    prevTrackSegmentType = ClassifyTrackPointIntoIntervals(model, prevTrackSegmentType, _trackSegments, ref prevTrackSeg);
                }
                list?.Clear();

                if (jsonObj != null)
                {
                    jsonObj.RemoveAll();
                }
                jsonObj = null;
                ShowTrackDataInMonitorList();
                GC.Collect();
                // Valid points are collected before the dispatcher call. Mileage, the busy flag
                // and auto-play follow on the UI thread. Returning true tells OnImportTrack not to
                // call StopSearchTrack again.
                var validDatas = _trackDatas.Where(t => t.IsGpsValid).ToList();
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    CalcMileage(validDatas);
                    validDatas.Clear();
                    IsBusy = false;
                    StopSearchTrack();
                    if (_trackDatas.Count > 0)
                    {
                        OnPlayTrack();
                    }
                });
                return Task.FromResult(true);
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// 计算两点间的球面距离（公里）
        /// </summary>
        /// <param name="lat1">纬度，单位度</param>
        /// <param name="lon1">经度，单位度</param>
        /// <param name="lat2">纬度，单位度</param>
        /// <param name="lon2">经度，单位度</param>
        /// <returns></returns>
        public static double CalculateDistance(double lat1, double lon1, double lat2, double lon2)
        {
            // 将角度转换为弧度
            double lat1Rad = lat1 * Math.PI / 180.0;
            double lon1Rad = lon1 * Math.PI / 180.0;
            double lat2Rad = lat2 * Math.PI / 180.0;
            double lon2Rad = lon2 * Math.PI / 180.0;

            // 计算纬度和经度的差值
            double dLat = lat2Rad - lat1Rad;
            double dLon = lon2Rad - lon1Rad;

            // 使用哈弗辛公式计算距离
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(lat1Rad) * Math.Cos(lat2Rad) *
                       Math.Sin(dLon / 2) * Math.Sin(dLon / 2);

            // c is the central angle in radians. One degree of latitude gives about 0.01745 rad,
            // which is 111.2 km with the 6371 km radius.
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));

            // 计算最终距离（单位：公里）
            double distance = EarthRadiusKm * c;

            return distance;
        }

        /// <summary>
        /// Parses an NMEA file into points. The parser's begin and end times are discarded and
        /// recomputed, and records whose GPSTime is the default (year 1) are skipped and never
        /// become points. Every point gets a placeholder N/A device, and mileage is summed in
        /// kilometres from coordinates. Any exception returns false.
        /// </summary>
        private Task<bool> LoadNmeaTrackFile(string filePath)
        {
            try
            {
                DateTime beginTime = DateTime.MaxValue;
                DateTime endTime = DateTime.MinValue;
                List<NMEAGnssData> gpsDatas = new List<NMEAGnssData>();
                List<NMEAGnssData> allGpsDatas = new List<NMEAGnssData>();
                NMEAParser.Parse(filePath, allGpsDatas, ref beginTime, ref endTime);
                beginTime = DateTime.MaxValue;
                endTime = DateTime.MinValue;
                foreach (var item in allGpsDatas)
                {
                    var gpsTime = item.GPSTime;
                    if (gpsTime.Year == 1)
                    {
                        continue;
                    }
                    if (beginTime > item.GPSTime)
                    {
                        beginTime = item.GPSTime;
                    }
                    if (endTime < item.GPSTime)
                    {
                        endTime = item.GPSTime;
                    }
                    gpsDatas.Add(item);
                }

                // A file with no timed records returns false, so OnImportTrack re-enables
                // searching.
                if (gpsDatas.Count == 0)
                {
                    return Task.FromResult(false);
                }

                var device = new DeviceModel
                {
                    DevID = "N/A",
                    nID = 0,
                    VehicleIcon = 0,
                    DevName = "N/A"
                };
                var speedUnit = AppHelper.Instance.GetSpeedUnit();
                int prevTrackSegmentType = ClassifyNone;
                TrackSegmentModel prevTrackSeg = null;
                CurrentData.DevId = device.DevID;
                CurrentData.BeginTime = beginTime;
                CurrentData.EndTime = endTime;
                _baseTime = beginTime;
                double mileage = 0;
                // -1000 means no valid fix has been seen yet; the first valid fix only records its
                // position.
                double prevLng = -1000;
                double prevLat = -1000;
                for (int i = 0; i < gpsDatas.Count; i++)
                {
                    NMEAGnssData data = gpsDatas[i];

                    TrackModel model = new TrackModel
                    {
                        DevId = device.DevID,
                        RowIndex = i + 1,
                        IsbBatch = false
                    };

                    bool isValid = data.GPSValid;
                    if (isValid)
                    {
                        // Distance is added only between consecutive valid fixes. An invalid fix
                        // in between is stepped over, so A, invalid, B adds the distance from A to
                        // B.
                        if (prevLng > -1000)
                        {
                            mileage += CalculateDistance(prevLat, prevLng, data.Lat, data.Lng);
                        }
                        prevLng = data.Lng;
                        prevLat = data.Lat;
                    }
                    model.IsDriftGps = !isValid;
                    model.AddrRequestId = Crc32Helper.Instance.GenerateUniqueId();
                    var isParking = Math.Abs(data.Speed) < 0.01;
                    //要进行坐标转换
                    double lat = data.Lng;
                    double lng = data.Lat;
                    CommonHelper.FixGps(data.Lng, data.Lat,
                        ref lat, ref lng);
                    model.LongitudeOrigin = data.Lng;
                    model.LatitudeOrigin = data.Lat;
                    model.Longitude = string.Format("{0:f6}", lat).ReplaceCommaToDot();
                    model.Latitude = string.Format("{0:f6}", lng).ReplaceCommaToDot();
                    model.IsGpsValid = isValid;
                    model.GpsTime = data.GPSTime;
                    model.Angle = (int)data.Angle;
                    model.VehiDirection = CommonHelper.GetVehicleDirection((int)data.Angle);
                    model.Speed = CommonHelper.ConvertBySpeedUnit(data.Speed, speedUnit);
                    // MileageSum is set directly here, so CalcMileage(List) picks up the running
                    // total as its maximum.
                    model.MileageOrigin = mileage;
                    model.MileageSum = mileage;
                    model.Mileage = CommonHelper.GetMileageWithUnit(mileage, speedUnit);
                    model.Fuel = 0;
                    model.Spd = CommonHelper.GetSpeedWithUnitAndDirection((uint)(data.Speed * 10), speedUnit, (uint)data.Angle);
                    string mileageStatus = ResourceHelper.FindKey("MileageLabelHeader") + model.Mileage;
                    model.Desc = ResourceHelper.FindKey("SpeedLabelHeader") + model.Spd + "," + mileageStatus;
                    //报警信息
                    if (device != null)
                    {
                        model.Id = device.nID;
                        model.VehicleIconIndex = device.VehicleIcon;
                        model.VehicleNo = device.DevName;
                        model.Location = model.IsDriftGps ? ResourceHelper.FindKey("InValid") :
                                model.Latitude + "," + model.Longitude;

                        model.GnssSatelliteCount = data.Satellite;
                        model.GnssHdop = 0;
                        model.Iccid = "";
                        model.AlarmInfo = "";
                        model.Status = model.IsGpsValid ? ResourceHelper.FindKey("GpsValid") : ResourceHelper.FindKey("GpsInvalid");
                        model.HasHdop = false;
                        model.HdopInfo = "";
                        string temperatureSensorStatus = "";
                        model.MonitorStatus = (new List<string>() { model.HdopInfo, model.Status, temperatureSensorStatus }).JoinTogether(',');
                        model.VehicleStatus = 0;
                        model.IsParking = isParking;
                        model.ParkingTimeStatus = "";
                        model.VehicleDesc = CommonHelper.GetTrackStr(model, device);
                    }

                    model.VehicleBackgroundColor = CommonHelper.GetVehicleBackgroundColorByStatus(model.VehicleStatus, false);
                    _trackDatas.Add(model);
                    //分类处理
                    prevTrackSegmentType = ClassifyTrackPointIntoIntervals(model, prevTrackSegmentType, _trackSegments, ref prevTrackSeg);
                }
                ShowTrackDataInMonitorList();
                GC.Collect();
                var validDatas = _trackDatas.Where(t => t.IsGpsValid).ToList();
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    CalcMileage(validDatas);
                    validDatas.Clear();
                    IsBusy = false;
                    StopSearchTrack();
                    if (_trackDatas.Count > 0)
                    {
                        OnPlayTrack();
                    }
                });
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Appends point to trackSegment and moves the segment's end time to the point's time. Does
        /// nothing for a null point, a null segment or ClassifyNone.
        /// </summary>
        private void ClassifyTrackPoints(TrackModel point, int trackSegType, TrackSegmentModel trackSegment)
        {
            if (point == null || trackSegType == ClassifyNone || trackSegment == null)
            {
                return;
            }
            //无效的GPS、非覆盖区域 | GPS、ACC 均正常
            if (trackSegType == ClassifyNormal || trackSegType == ClassifyAlarmExist || trackSegType == ClassifyBatch
                || trackSegType == ClassifyGpsInv)
            {
                trackSegment.EndTime = point.GpsTime;
                point.SegmentId = trackSegment.SegmentId;//此处没有破坏轨迹连接关系，仅仅是修改同一类型的轨迹之间的号，便于轨迹着色
                trackSegment.TrackPoints.Add(point);
            }
        }

        /// <summary>
        /// Priority order: invalid GPS, then batch, then alarm, then normal. An invalid point
        /// carrying an alarm is classed as invalid. A null point gives ClassifyNone.
        /// </summary>
        private int GetTrackSegmentType(TrackModel trackPoint)
        {
            int type = ClassifyNone;
            if (trackPoint == null)
            {
                return type;
            }
            if (!trackPoint.IsGpsValid)
            {
                return ClassifyGpsInv;
            }

            if (trackPoint.IsbBatch)
            {
                return ClassifyBatch;
            }
            if (trackPoint.AlarmInfo.IsNotNullAndEmpty())
            {
                return ClassifyAlarmExist;
            }
            return ClassifyNormal;
        }

        /// <summary>
        /// Builds the response model from an uncompressed data array or, when isCompress is 1, from
        /// a compressed base64 string that is unpacked and parsed. Logging the unpacked text
        /// depends on a user privilege flag. A null object returns null; missing data returns an
        /// empty list.
        /// </summary>
        private GetTraceResponseModel JsonToTraceResponseModel(JObject jsonObj)
        {
            if (jsonObj == null)
            {
                return null;
            }
            GetTraceResponseModel result = new GetTraceResponseModel
            {
                TotalRecord = jsonObj.GetToken<int>("$.totalRecord"),
                TraceModels = new List<TraceModel>()
            };
            int isCompress = jsonObj.GetToken<int>("$.isCompress");
            JArray jsonArr = null;
            if (isCompress == 1)
            {
                string compressedData = jsonObj.GetToken<string>("$.data");
                if (!string.IsNullOrEmpty(compressedData))
                {
                    var decompressedData = CommonHelper.UnzipTrackBase64String(compressedData);
                    if (UserPrivilegeManager.Instance.EnableLogTrackData)
                    {
                        CommonHelper.LogDebug(decompressedData);
                    }
                    jsonArr = JsonConvert.DeserializeObject<JArray>(decompressedData);
                }
            }
            else
            {
                jsonArr = jsonObj.GetToken<JArray>("$.data");
            }

            if (jsonArr != null)
            {
                jsonArr.ToList()?.ForEach(t =>
                {
                    var model = JsonToTraceModel(t);
                    if (model != null)
                    {
                        result.TraceModels.Add(model);
                    }
                });
            }
            //清除Json对象,以便及时释放内存,方便GC。
            jsonArr?.Clear();
            jsonArr = null;
            return result;
        }

        /// <summary>
        /// Copies one JSON record into a TraceModel. Scalar fields are read by path. Optional
        /// blocks (loc, HDOP, peripherals, engine, OBD, G-sensor, temperature sensors, status and
        /// taxi status) are read only when their token exists, and otherwise stay unset.
        /// </summary>
        private TraceModel JsonToTraceModel(JToken jsonObj)
        {
            TraceModel model = new TraceModel();
            model.DevIDNO = jsonObj.GetToken<string>("$.devIDNO");
            model.PlateIdNo = jsonObj.GetToken<string>("$.plateIdNo");
            JToken loc = jsonObj.SelectToken("loc");
            if (loc != null)
            {
                model.Loc = JsonHelper.DeserializeJsonToObject<Locate>(loc.ToString());
            }
            model.StatusWord = jsonObj.GetToken<uint>("$.statusDWord");
            model.PlateColor = jsonObj.GetToken<int>("$.plateColor");
            model.SerialNumber = jsonObj.GetToken<string>("$.serialNumber");
            model.Result = jsonObj.GetToken<int>("$.result");
            model.OperType = jsonObj.GetToken<int>("$.type");
            model.Electricity = jsonObj.GetToken<int>("$.electricity");
            model.WarnType = jsonObj.GetToken<int>("$.warnType");
            model.Altitude = jsonObj.GetToken<int>("$.altitude");
            model.Speed = jsonObj.GetToken<double>("$.speed");
            model.Angle = jsonObj.GetToken<int>("$.angle");
            model.Mileage = jsonObj.GetToken<double>("$.mileage");
            model.NetworkType = jsonObj.GetToken<uint>("$.networkType");
            model.Fuel = jsonObj.GetToken<double>("$.fuel");
            model.Datetime = jsonObj.GetToken<string>("$.datetime");
            model.odometerReadings = jsonObj.GetToken<double>("$.odometerReadings");
            model.ObuStatus = jsonObj.GetToken<int>("$.obuState");
            var hdop = jsonObj.SelectToken("GpsHDOP");
            // HasHdop records whether GpsHDOP exists, and only then are the satellite count and
            // ICCID read.
            model.HasHdop = hdop != null;
            if (hdop != null)
            {
                model.GnssSatelliteCount = jsonObj.GetToken<int>("$.nGPSSatelliteCount");
                model.GnssHdop = jsonObj.GetToken<double>("$.GpsHDOP");
                model.Iccid = jsonObj.GetToken<string>("$.ICCID");
            }
            var extPeripheral = jsonObj.SelectToken("ExtPeripheral");
            model.HasHumidity = extPeripheral != null;
            if (extPeripheral != null)
            {
                var humidity1 = jsonObj.GetToken<double>("$.ExtPeripheral.Humidity1");
                var humidity2 = jsonObj.GetToken<double>("$.ExtPeripheral.Humidity2");
                var humidity3 = jsonObj.GetToken<double>("$.ExtPeripheral.Humidity3");
                var temp1 = jsonObj.GetToken<double>("$.ExtPeripheral.Temp1");
                var temp2 = jsonObj.GetToken<double>("$.ExtPeripheral.Temp2");
                var temp3 = jsonObj.GetToken<double>("$.ExtPeripheral.Temp3");
                model.ExTemps = new double[3] { temp1, temp2, temp3 };
                model.Humidity = new double[3] { humidity1, humidity2, humidity3 };
            }
            var saasExt = jsonObj.SelectToken("SAASExt");
            if (saasExt != null)
            {
                var data = JsonHelper.DeserializeJsonToObject<SaasBatteryJsonModel>(saasExt.ToString());
            }
            model.HwStatus = jsonObj.GetToken<int>("$.HwStatus");
            model.HwStatusMask = jsonObj.GetToken<int>("$.HwStatusMask");
            model.MixersState = jsonObj.GetToken<string>("$.mixersState");
            var engineTemperature = jsonObj.SelectToken("engineTemperature");
            if (engineTemperature != null)
            {
                // Text that does not parse as int gives 0, so the value becomes 0 ℃.
                int.TryParse(engineTemperature.ToString(), out var temp);
                model.EngineTemperature = $"{temp} ℃";
            }
            var engineVelocity = jsonObj.SelectToken("engineVelocity");
            if (engineVelocity != null)
            {
                int.TryParse(engineVelocity.ToString(), out var temp);
                model.EngineVelocity = $"{temp} m/s";
            }
            var obdRpm = jsonObj.SelectToken("obdRpm");
            if (obdRpm != null)
            {
                // Text that is not an unsigned integer makes Convert.ToUInt32 throw.
                model.ObdRpm = Convert.ToUInt32(obdRpm.ToString());
            }
            var parkingTime = jsonObj.SelectToken("parkingTime");
            if (parkingTime != null)
            {
                model.ParkingTime = Convert.ToUInt32(parkingTime.ToString());
            }

            var ivmsStatus = jsonObj.SelectToken("ivmsStatus");

            if (ivmsStatus != null)
            {
                model.IvmsStatus = JsonHelper.DeserializeJsonToObject<IvmsStatusModel>(ivmsStatus.ToString());
                if (model.IvmsStatus.IvmsAlarm != null)
                {
                    Console.WriteLine("###### AlarmType:" + model.IvmsStatus.IvmsAlarm.AlarmType.ToString());
                }
            }

            var obdData = jsonObj.SelectToken("OBDDataEx");
            if (obdData != null)
            {
                model.ObdStatus = JsonHelper.DeserializeJsonToObject<ObdStatusJsonModel>(obdData.ToString());
            }

            var gSensor = jsonObj.SelectToken("GSensor");
            if (gSensor != null)
            {
                model.GSensorSataus = JsonHelper.DeserializeJsonToObject<GSensorJsonModel>(gSensor.ToString());
            }
            var ivmsTempSensors = jsonObj.SelectToken("ivmsTempSensors");
            if (ivmsTempSensors != null)
            {
                model.IvmsTemperatureSensors = JsonHelper.DeserializeJsonToObject<IvmsTempSensors>(ivmsTempSensors.ToString());
            }
            var statusObj = jsonObj.SelectToken("status");
            if (statusObj != null)
            {
                model.TrackStatus = JsonToTrackStatusModel(statusObj);
            }

            var taxiStatus = jsonObj.SelectToken("taxiStatus");
            if (taxiStatus != null)
            {
                var taxiModel = new TaxiStatusModel();

                taxiModel.AccOn = taxiStatus.GetToken<bool>("$.accOn");
                taxiModel.GnssValid = taxiStatus.GetToken<bool>("$.gnssValid");
                taxiModel.InService = taxiStatus.GetToken<bool>("$.inService");
                taxiModel.LatLngEncrypted = taxiStatus.GetToken<bool>("$.latLngEncrypted");
                taxiModel.FuelNormal = taxiStatus.GetToken<bool>("$.fuelNormal");
                taxiModel.ElectricNormal = taxiStatus.GetToken<bool>("$.electricNormal");
                taxiModel.DoorLocked = taxiStatus.GetToken<bool>("$.doorLocked");

                var alarms = taxiStatus.SelectToken("alarms");
                if (alarms != null)
                {
                    taxiModel.Alarms = alarms.ToString();
                }
                var platAlarmsToken = taxiStatus.SelectToken("platAlarms");
                if (platAlarmsToken != null)
                {
                    taxiModel.PlatformAlarms = JsonHelper.DeserializeJsonToList<PlatformAlarmModel>(platAlarmsToken.ToString());
                }
                var extraInfosToken = taxiStatus.SelectToken("extraInfos");
                if (extraInfosToken != null)
                {
                    taxiModel.ExtraInfos = extraInfosToken.ToString();
                }
                model.TaxiStatus = taxiModel;
            }
            model.IsbBatch = jsonObj.GetToken<bool>("$.bBatch");
            model.Createtime = jsonObj.GetToken<string>("$.datetime");
            return model;
        }

        private TrackStatusModel JsonToTrackStatusModel(JToken jsonObj)
        {
            // Same field mapping as the taxi block in JsonToTraceModel, applied to the status
            // object.
            TrackStatusModel model = new TrackStatusModel();
            model.AccOn = jsonObj.GetToken<bool>("$.accOn");
            model.GnssValid = jsonObj.GetToken<bool>("$.gnssValid");
            model.InService = jsonObj.GetToken<bool>("$.inService");
            model.LatLngEncrypted = jsonObj.GetToken<bool>("$.latLngEncrypted");
            model.FuelNormal = jsonObj.GetToken<bool>("$.fuelNormal");
            model.ElectricNormal = jsonObj.GetToken<bool>("$.electricNormal");
            model.DoorLocked = jsonObj.GetToken<bool>("$.doorLocked");

            var alarms = jsonObj.SelectToken("alarms");
            if (alarms != null)
            {
                model.Alarms = alarms.ToString();
            }
            var platAlarmsToken = jsonObj.SelectToken("platAlarms");
            if (platAlarmsToken != null)
            {
                model.PlatformAlarms = JsonHelper.DeserializeJsonToList<PlatformAlarmModel>(platAlarmsToken.ToString());
            }
            var extraInfosToken = jsonObj.SelectToken("extraInfos");
            if (extraInfosToken != null)
            {
                model.ExtraInfos = extraInfosToken.ToString();
            }
            return model;
        }

        /// <summary>
        /// Converts CurrentData.Distance from the display unit into whole metres. Unit 1 multiplies
        /// by 1.609344027868, unit 2 by 1.852, and any other unit by 1, then the result is
        /// multiplied by 1000 and rounded. 2.5 with unit 2 gives 4630.
        /// </summary>
        private int GetDistanceBySpeedUnit(double distance)
        {
            double realDistance = distance;
            int unit = CommonHelper.GetAppSpeedUnit();
            if (unit == 1)
            {
                realDistance = distance * 1.609344027868;
            }
            else if (unit == 2)
            {
                realDistance = distance * 1.852;
            }
            return Convert.ToInt32(realDistance * 1000);
        }

        #region ApiCallback

        private void TrackCountCallback(IntPtr ptrackcount, IntPtr pusr)
        {
            GPSTrackCount_S data = ptrackcount.IntPtrToStruct<GPSTrackCount_S>();
            // Stores the total count the native query will deliver, which is the progress
            // denominator.
            _dataCount = data.nCount;
        }

        private void TrackDataCallback(IntPtr pVehiTrack, IntPtr pUsr)
        {
            // The lock serializes the callbacks that touch _gpsDatas, _trackDatas and _rowIndex.
            // Progress is _rowIndex divided by _dataCount as a percentage: row 50 of 200 shows 25.
            lock (this)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ProgressValue = 100.0f * _rowIndex / _dataCount;
                });
                int speedUnit = CommonHelper.GetAppSpeedUnit();
                GPSVehicleTrack_S data = pVehiTrack.IntPtrToStruct<GPSVehicleTrack_S>();
                VehicleTrack_S track = new VehicleTrack_S
                {
                    Gps = data.Alarm.Alarm.Gps,
                    szDevIDNO = data.Alarm.szDevIDNO,
                    szDevNO = Encoding.UTF8.GetBytes(data.Alarm.Alarm.guid)
                };
                //设置自动累积里程
                if (IsValidGps(track.Gps))
                {
                    // Only records with a valid fix update the accumulated count. Any other record
                    // keeps nLichengCount at its default from the initializer.
                    CalcMileage(ref track);
                }
                _gpsDatas.Add(track);
                GetTrackModel(track, speedUnit);
            }
        }

        /// <summary>
        /// Message 1 ends the search as failed. Message 3 ends it with data: the list is published,
        /// the mileage is set from the last record's accumulated count, the points are cached and
        /// segmented, and playback starts. Any other message is ignored.
        /// </summary>
        private void TrackMsgCallback(int nMsg, int nParam, IntPtr pUsr)
        {
            switch (nMsg)
            {
                case 1:
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            StopSearchTrack();
                        });
                        ShowTip(ResourceHelper.FindKey("SearchFailed"));
                        break;
                    }

                case 3:
                    {
                        ShowTrackDataInMonitorList();
                        if (_gpsDatas.Any())
                        {
                            int speedUnit = CommonHelper.GetAppSpeedUnit();
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                Mileage = CommonHelper.GetMileageWithoutUnit(_gpsDatas.Last().nLichengCount, speedUnit);
                            });
                            SaveGpsDataToLocalFile(_trackDatas.Select(t =>
                            {
                                var model = new TrackCacheModel();
                                model.DiffMemberClone(t);
                                return model;
                            }).ToList());
                            int prevTrackSegmentType = ClassifyNone;
                            TrackSegmentModel prevTrackSeg = null;
                            _trackDatas.ForEach(model =>
                            {
                                prevTrackSegmentType = ClassifyTrackPointIntoIntervals(model, prevTrackSegmentType, _trackSegments, ref prevTrackSeg);
                            });
                        }
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            StopSearchTrack();
                            OnPlayTrack();
                        });
                        ShowTip(_gpsDatas.Count > 0 ? ResourceHelper.FindKey("SearchSuccess") : ResourceHelper.FindKey("NoTrackDataFound"));
                        break;
                    }
            }
        }

        #endregion

        /// <summary>
        /// Run-length grouping. A point of the same class as the previous one joins trackSeg; a
        /// different class opens a new segment, coloured by class and the user's track colour.
        /// Classes N, N, A, N give three segments of 2, 1 and 1 points. The returned class must be
        /// passed back in for the next point, and trackSeg is updated through ref.
        /// </summary>
        private int ClassifyTrackPointIntoIntervals(TrackModel model, int prevTrackSegmentType, List<TrackSegmentModel> trackSegs, ref TrackSegmentModel trackSeg)
        {
            int trackSegmentType = GetTrackSegmentType(model);
            if (trackSegmentType != ClassifyNone)
            {
                if (trackSegmentType == prevTrackSegmentType)
                {
                    //根据类型分类处理 
                    ClassifyTrackPoints(model, trackSegmentType, trackSeg);
                }
                else
                {
                    prevTrackSegmentType = trackSegmentType;
                    trackSeg = new TrackSegmentModel
                    {
                        SegmentType = trackSegmentType,
                        StartTime = model.GpsTime,
                        TrackColor = CommonHelper.GetTrackSegmentColor(trackSegmentType, _appGlobalData.TrackColor)
                    };
                    ClassifyTrackPoints(model, trackSegmentType, trackSeg);
                    trackSegs.Add(trackSeg);
                }
            }
            return prevTrackSegmentType;
        }

        private void ShowTip(string message)
        {
            // Wraps the message in a tip view model and publishes it.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        private bool IsValidGps(GPSVehicleGps_S gpsData)
        {
            // Valid when bit 0 of the first status word is set and neither raw coordinate is zero.
            return (gpsData.uiStatus[0] & 1u) == 1u &&
                gpsData.Longitude != 0 && gpsData.Latitude != 0;
        }

        /// <summary>
        /// Validity depends on the status family: the GNSS flag for JT and taxi records, bit 0 of
        /// Status0 for IVMS, coordinates alone for logistics records, and false for anything else.
        /// A record without Loc throws on the first read, and the catch reports it as invalid.
        /// </summary>
        private bool IsValidGps(TraceModel traceModel)
        {
            var gpsValid = false;
            try
            {
                var lat = traceModel.Loc.Lat;
                var lng = traceModel.Loc.Lng;
                if (traceModel?.TrackStatus != null)
                {
                    gpsValid = traceModel.TrackStatus.GnssValid && CommonHelper.IsValidPosition(lng, lat);
                }
                else if(traceModel?.IvmsStatus != null)
                {
                    gpsValid = (traceModel.IvmsStatus.Status0 & 1u) == 1u && CommonHelper.IsValidPosition(lng, lat);
                }
                else if(traceModel?.TaxiStatus != null)
                {
                    gpsValid = traceModel.TaxiStatus.GnssValid && CommonHelper.IsValidPosition(lng, lat);
                }
                else if (!string.IsNullOrEmpty(traceModel.SerialNumber))
                {
                    gpsValid = CommonHelper.IsValidPosition(lng, lat);
                }
            }
            catch (Exception)
            {

            }

            return gpsValid;
        }

        /// <summary>
        /// Native-path mileage: sets gpsData.nLichengCount from the previous valid, non-duplicate
        /// point. It runs before this record is appended, while _gpsDatas and _trackDatas have the
        /// same length, so an index found in _trackDatas addresses the matching raw record.
        /// </summary>
        private void CalcMileage(ref VehicleTrack_S gpsData)
        {
            //处理gps设备，没有里程时的计算
            if (_gpsDatas.Count == 1 && _gpsDatas[0].Gps.uiLiCheng == 0 && gpsData.Gps.uiLiCheng == 0)
            {
                _isGpsLiCheng = true;
            }
            if (_gpsDatas.Any())
            {
                int prevIndex = GetPrevValidGps(_trackDatas);
                if (prevIndex >= 0)
                {
                    VehicleTrack_S prevTraceDto = _gpsDatas[prevIndex];
                    if (_isGpsLiCheng)
                    {
                        double differ = GetDistance(gpsData.Gps.Latitude, gpsData.Gps.Longitude,
                            prevTraceDto.Gps.Latitude, prevTraceDto.Gps.Longitude);
                        gpsData.nLichengCount = (uint)Math.Abs(differ) + prevTraceDto.nLichengCount;
                        return;
                    }
                    // A falling odometer adds nothing. Otherwise the step is added only when it is
                    // positive and plausible: 500 units in 30 s pass with MaxValidSpeed 120, whose
                    // limit is 1000.
                    if (gpsData.Gps.uiLiCheng < prevTraceDto.Gps.uiLiCheng)
                    {
                        gpsData.nLichengCount = prevTraceDto.nLichengCount;
                        return;
                    }
                    uint mileage = gpsData.Gps.uiLiCheng - prevTraceDto.Gps.uiLiCheng;
                    TimeSpan timeElapsed = gpsData.Gps.Time.ToDTime() - prevTraceDto.Gps.Time.ToDTime();
                    if (mileage > 0 && IsValidMileage(mileage, timeElapsed.TotalSeconds))
                    {
                        gpsData.nLichengCount = prevTraceDto.nLichengCount + mileage;
                    }
                    else
                    {
                        gpsData.nLichengCount = prevTraceDto.nLichengCount;
                    }
                }
            }
        }

        /// <summary>
        /// Sets MileageSum from the previous kept point in datas. The first point has no
        /// predecessor and keeps its default. In distance mode the step is the great-circle
        /// distance in km; otherwise it is the odometer difference, which must pass
        /// IsValidMileage.
        /// </summary>
        private void CalcMileage(TrackModel trace, List<TraceModel> trackDatas, List<TrackModel> datas, TraceModel gpsData)
        {
            //处理gps设备，没有里程时的计算
            if (datas.Count == 1 && datas[0].MileageOrigin == 0 && gpsData.Mileage == 0)
            {
                _isGpsLiCheng = true;
            }
            if (trackDatas.Any())
            {
                // The previous kept point is always the last item of datas, because callers append
                // only after this call. trackDatas is only checked for being non-empty.
                int prevIndex = datas.Count - 1;
                if (prevIndex >= 0)
                {
                    TrackModel prevTrack = datas[prevIndex];
                    if (_isGpsLiCheng)
                    {
                        double differ = GetDistance(gpsData.Loc.Lat, gpsData.Loc.Lng, prevTrack.LatitudeOrigin, prevTrack.LongitudeOrigin);
                        // The step in metres is truncated to a whole number before the division by
                        // 1000, so 1234.0 m adds 1.234.
                        trace.MileageSum = (uint)Math.Abs(differ) / 1000.0 + datas[prevIndex].MileageSum;
                    }
                    else if (gpsData.Mileage < prevTrack.MileageOrigin)
                    {
                        trace.MileageSum = datas[prevIndex].MileageSum;
                    }
                    else
                    {
                        // Odometer step: 100.4 after 100.0 within 60 s, with MaxValidSpeed 120
                        // (limit 2), adds 0.4.
                        double mileage = gpsData.Mileage - prevTrack.MileageOrigin;
                        TimeSpan timeElapsed = gpsData.Datetime.ToDateTime() - prevTrack.GpsTime;
                        if (mileage > 0 && IsValidMileage(mileage, timeElapsed.TotalSeconds))
                        {
                            trace.MileageSum = datas[prevIndex].MileageSum + mileage;
                        }
                        else
                        {
                            trace.MileageSum = datas[prevIndex].MileageSum;
                        }
                    }
                }
            }
            // The display text becomes the converted running total with two decimals, a slash, and
            // then the odometer text the caller set: a total of 12.4 gives 12.40/ followed by that
            // text.
            trace.Mileage = string.Format("{0:f2}/{1}", CommonHelper.ConvertBySpeedUnit(trace.MileageSum, AppHelper.Instance.GetSpeedUnit()), trace.Mileage);
        }

        /// <summary>
        /// Integer form for raw odometer counts: the limit is hours × MaxValidSpeed × 1000. 60 s at
        /// 120 allows fewer than 2000.
        /// </summary>
        private bool IsValidMileage(uint mileageChanged, double timeElapsed)
        {
            double mileageMaxChanged = (timeElapsed / 3600) * _appGlobalData.MaxValidSpeed * 1000;
            return mileageChanged < mileageMaxChanged;
        }

        /// <summary>
        /// Same limit without the ×1000, for kilometre differences. An elapsed time of zero or less
        /// gives a limit of at most 0, so no positive step passes.
        /// </summary>
        private bool IsValidMileage(double mileageChanged, double timeElapsed)
        {
            double mileageMaxChanged = (timeElapsed / 3600) * _appGlobalData.MaxValidSpeed;
            return mileageChanged < mileageMaxChanged;
        }

        private int GetPrevValidGps(List<VehicleTrack_S> gpsDatas)
        {
            int index = -1;
            for (int i = gpsDatas.Count - 1; i > 0; i--)
            {
                if (IsValidGps(gpsDatas[i].Gps))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Index of the last point that has a valid fix and is not a duplicate, or -1 when there is
        /// none.
        /// </summary>
        private int GetPrevValidGps(List<TrackModel> gpsDatas)
        {
            int index = -1;
            for (int i = gpsDatas.Count - 1; i >= 0; i--)
            {
                if (gpsDatas[i].IsGpsValid && gpsDatas[i].IsDuplicatePoint == false)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Great-circle distance in metres between two points given as integers in millionths of a
        /// degree, on a 6378137 m radius. 0.5 is added before rounding, so 123.2 becomes 124.
        /// </summary>
        private double GetDistance(int latStart, int lngStart, int latEnd, int lngEnd)
        {
            double lat1 = Rad(latStart / 1000000.0);
            double lat2 = Rad(latEnd / 1000000.0);
            double lng1 = Rad(lngStart / 1000000.0);
            double lng2 = Rad(lngEnd / 1000000.0);
            double a = lat1 - lat2;
            double b = lng1 - lng2;
            double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(b / 2), 2))) * 6378137;
            return Math.Round(result + 0.5);
        }

        /// <summary>
        /// Same calculation for coordinates already given in degrees.
        /// </summary>
        private double GetDistance(double latStart, double lngStart, double latEnd, double lngEnd)
        {
            double lat1 = Rad(latStart);
            double lat2 = Rad(latEnd);
            double lng1 = Rad(lngStart);
            double lng2 = Rad(lngEnd);
            double a = lat1 - lat2;
            double b = lng1 - lng2;
            double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(b / 2), 2))) * 6378137;
            return Math.Round(result + 0.5);
        }
        /// <summary>
        /// Degrees to radians: 180 gives about π.
        /// </summary>
        private double Rad(double data)
        {
            return data * (float)Math.PI / 180.0;
        }

        /// <summary>
        /// Ends any search. It re-enables the search command, stops and closes an open native
        /// query, and clears the busy flag. A second call skips the native part, because the handle
        /// is already 0 by then.
        /// </summary>
        private void StopSearchTrack()
        {
            CanExecute = true;
            if (_trackHandle != 0)
            {
                _networkService.VTStopVehiTrack(_trackHandle);
                _networkService.VTCloseVehiTrack(_trackHandle);
                _trackHandle = 0;
            }
            HideBusyLoading();
        }

        private void ShowBusyLoading()
        {
            // Sets the busy flag and the searching text on the UI thread. HideBusyLoading clears
            // the flag on the calling thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = true;
                LoadingText = ResourceHelper.FindKey("BusySearching");
            });
        }

        private void HideBusyLoading()
        {
            IsBusy = false;
        }

        private void AddClientLog(string log, Exception e)
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
            {
                Content = log,
                ExceptionInfo = e
            });
        }

        /// <summary>
        /// 保存Gps原始数据到本地文件
        /// </summary>
        /// <param name="gpsDatas"></param>
        private void SaveGpsDataToLocalFile<T>(List<T> gpsDatas)
        {
            // Cache location: a fixed folder under the roaming application data folder, then a
            // subfolder per user and server, then GpsDataCache, created when missing.
            string cmsv6Dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "cmsv6");
            string userDir = Path.Combine(UserHelper.Instance.CurrentUser.UserName + "_" + UserHelper.Instance.CurrentUser.ServerIp + "_new", "GpsDataCache");
            string baseDir = Path.Combine(cmsv6Dir, userDir);
            if (!Directory.Exists(baseDir))
            {
                Directory.CreateDirectory(baseDir);
            }
            var devName = DeviceManager.Instance.GetDevice(CurrentData.DevId)?.DevName;
            // File name: device name, an underscore, then begin~end in yyyy-MM-dd HH-mm-ss form,
            // which is the shape OnPlayTrackHistory splits and parses.
            var dirPath = devName + "_" + CurrentData.BeginTime.ToString("yyyy-MM-dd HH-mm-ss") + "~" + CurrentData.EndTime.ToString("yyyy-MM-dd HH-mm-ss");
            try
            {
                string filePath = Path.Combine(baseDir, dirPath);
                // Serialization runs on a pool thread after this method returns. The catch covers
                // only building the path and starting the task.
                Task.Run(() =>
                   {
                       SerializeHelper.Serialize(filePath, gpsDatas);
                   });

            }
            catch (Exception ex)
            {
                AddClientLog("save gps data to local file failed.", ex);
            }
        }

        /// <summary>
        /// Builds comma-joined longitude and latitude lists from the turning points of the valid
        /// track. The first and last valid points are never included, and fewer than three valid
        /// points give empty strings.
        /// </summary>
        private void FormatGpsDataString(ref string longitude, ref string latitude)
        {
            int count = 0;
            var builderLongitude = new StringBuilder();
            var builderLatitude = new StringBuilder();
            var trackPoints = _trackDatas.Where(t => t.IsGpsValid).ToList();
            // 对GPS信号跳跃的点，进行过滤
            for (var i = 1; i < trackPoints.Count - 1; i++)
            {

                // Distance in metres from the previous valid point is compared with what 200 km/h
                // allows in the elapsed time: 10 s allows about 555.6 m.
                var mileage = GetDistance(trackPoints[i - 1].LatitudeOrigin, trackPoints[i - 1].LongitudeOrigin, trackPoints[i].LatitudeOrigin, trackPoints[i].LongitudeOrigin);
                var timeInterval = trackPoints[i].GpsTime - trackPoints[i - 1].GpsTime;
                var maxMileage = timeInterval.TotalHours * 200 * 1000; // 200km/h  这个时速不用太快，只要比车辆的正常速度块就行。
                if (mileage >= maxMileage)
                {
                    continue; // 超过可能的最大速度，视为跳跃点
                }
                // Heading differences are absolute, not wrapped around: 358 to 2 counts as 356. A
                // point is skipped only when both of its neighbouring differences are under 5
                // degrees.
                var currAngleAbs = Math.Abs(trackPoints[i].Angle - trackPoints[i - 1].Angle);
                var nextAngleAbs = Math.Abs(trackPoints[i + 1].Angle - trackPoints[i].Angle);
                if (currAngleAbs < 5 && nextAngleAbs < 5)
                {
                    continue;// 角度变化很小不处理
                }

                var longti = GetLongitude(trackPoints[i]);
                var lati = GetLatitude(trackPoints[i]);
                // A kept point without coordinate text ends the method early, leaving the outputs
                // as the caller passed them.
                if (string.IsNullOrEmpty(longti) || string.IsNullOrEmpty(lati))
                {
                    // 没有找到有效的GPS数据，此时轨迹是没有多大用处的，返回
                    return;
                }
                if (builderLongitude.Length > 0)
                {
                    builderLongitude.Append(",");
                }
                builderLongitude.Append(longti);

                if (builderLatitude.Length > 0)
                {
                    builderLatitude.Append(",");
                }
                builderLatitude.Append(lati);

                ++count;
                // Client versions below a fixed threshold stop after 9999 points.
                if (UserHelper.Instance.AppVersion < 8200825 && count == 9999)
                {
                    break;
                }
            }
            longitude = builderLongitude.ToString().TrimEnd(',');
            latitude = builderLatitude.ToString().TrimEnd(',');
        }

        private string GetLongitude(TrackModel track)
        {
            return track.Longitude;
        }

        private string GetLatitude(TrackModel track)
        {
            return track.Latitude;
        }
 
        /// <summary>
        /// 查询当前轨迹对应主动安全报警
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="afterAction"></param>
        private void QueryActiveSafeAlarms(string devId, DateTime startTime, DateTime endTime, Action afterAction)
        {
            // The request is tagged with the Crc32 of a fresh GUID. A reply carrying a different
            // Crc32 is ignored, and afterAction is not run for it.
            var crc32 = Crc32Helper.Instance.GetCRC32Str(System.Guid.NewGuid().ToString());
            var request = new GetAlarmResultListRequest
            {
                Cmd = "getAlarmResultList",
                DevIds = "'" + devId + "'",
                MainType = 0,
                SubType = 0,
                AlarmLevel = 0,
                StartDate = startTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndDate = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                HandleStatus = "",
                PageIndex = 1,
                PageCount = int.MaxValue,
                Crc32 = crc32
            };
            _jt808NetService.WebSocketRequest(request, (jsonData) =>
            {
                var model = JsonHelper.DeserializeJsonToObject<GetAlarmResultListResultModel>(jsonData);
                if (model == null)
                {
                    // A reply that does not deserialize holds no alarms, but the search proceeds.
                    afterAction.Invoke();
                    return;
                }
                if (model.Crc32 != crc32)
                {
                    return;
                }
                // Alarms whose device is unknown, or that do not convert, are dropped. The rest
                // are painted red, sorted by time, stored for matching and published to the alarm
                // list.
                if (model.ErrorCode == 0 && model.TotalCount > 0)
                {
                    var alarms = new List<PeripheralAlarmModel>();
                    model.Datas?.ForEach(d =>
                    {
                        var dev = DeviceManager.Instance.GetDevice(d.DevId);
                        if (dev == null)
                        {
                            return;
                        }
                        var videoAlarm = PeripheralAlarmHelper.ConvertJsonCommonToModel(d, dev);
                        if (videoAlarm != null)
                        {
                            videoAlarm.VehicleBackgroundColor = Brushes.Red;
                            alarms.Add(videoAlarm);
                        }
                    });

                    var ordered = alarms.OrderBy(r => r.AlarmTime).ToList();
                    _activeSafeAlarms.AddRange(ordered);
                    _eventAggregator.GetEvent<AddActiveSafeAlarmToListEvent>().Publish(ordered);
                }
                // afterAction runs after success and after failure, so the search chain continues
                // either way.
                afterAction.Invoke();
            }, () =>
            {
                afterAction.Invoke();
            }, _searchTimeout);
        }

        /// <summary>
        /// 查询OBD数据
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="afterAction"></param>
        private void QueryObdData(string devId, DateTime startTime, DateTime endTime, Action afterAction)
        {
            // Fetches OBD history for the range. Records are numbered from 1, described, sorted by
            // report time, stored for matching and published to the OBD list. afterAction runs
            // whether the reply is empty, has a non-zero status, lacks data or fails.
            var crc32 = Crc32Helper.Instance.GetCRC32Str(System.Guid.NewGuid().ToString());
            var request = new QueryObdHistoryRequest
            {
                Cmd = "canProtocolDataObdHistoryQuery",
                DevId = devId,
                StartDate = startTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndDate = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                Crc32 = crc32
            };
            _jt808NetService.WebSocketRequest(request, (jsonData) =>
            {
                var json = JsonConvert.DeserializeObject<JObject>(jsonData);
                if (json == null)
                {
                    afterAction.Invoke();
                    return;
                }
                var status = json.GetToken<int>("$.status");
                if (status == 0)
                {
                    var dataList = json.GetToken<JArray>("$.data");
                    if (dataList == null)
                    {
                        afterAction.Invoke();
                        return;
                    }
                    var obdData = new List<TrackObdModel>();
                    var index = 1;
                    foreach (var item in dataList)
                    {
                        var plateNo = item.GetToken<string>("$.plateIdNo");
                        var time = item.GetToken<DateTime>("$.datetime");
                        var obdInfo = item.SelectToken("obdInfo");
                        var desc = VehicleStatusHelper.GetXinJiangObdDataDesc(obdInfo);
                        var record = new TrackObdModel
                        {
                            Index = index++,
                            PlateNo = plateNo,
                            ReportTime = time,
                            ObdData = desc,
                        };
                        obdData.Add(record);
                    }
                    if (obdData.Any())
                    {
                        var orderResult = obdData.OrderBy(r => r.ReportTime).ToList();
                        _obdDataRecords.AddRange(orderResult);
                        _eventAggregator.GetEvent<AddObdDataToListEvent>().Publish(orderResult);
                    }

                }
                afterAction.Invoke();
            }, () =>
            {
                afterAction.Invoke();
            }, _searchTimeout);
        }
    }
    #endregion
}
