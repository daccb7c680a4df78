/*
 * Runs an alarm query screen: the user ticks vehicles in VehicleTreeVm, picks a main alarm
 * category (MainType), subtype, level, handling status and time range, and the class sends paged
 * websocket requests through IJt808NetService and fills PeripheralAlarmDataSource with converted
 * PeripheralAlarmModel rows. Paging is driven by assigning CurrentPageIndex, whose setter calls
 * ChangePageTo; MainType 0 then goes through LoadAlarm and every other category through
 * SearchAlarm and a per-category parser. The _isOnSearching flag and a 60-second DispatcherTimer
 * keep searches from overlapping, and StopQuery or the timer tick end one. _dataCache maps
 * ProcessId text to rows so event-aggregator notifications can update or remove them. The class
 * also sends handle and false-alarm results, queues address lookups and runs a paged export.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.EvidenceCenter.ViewModel
{
    /// <summary>
    /// Exported through MEF, so the container builds it with the importing constructor below; the
    /// view binds to the public collections, flags and commands.
    /// </summary>
    [Export]
    public class AlarmQueryViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;
        private readonly IAppSettingService _appSettingService;
        private readonly AppGlobalData _appGlobalData;
        /// <summary>
        /// Set by the DeviceManager vehicle-load event and read in OnLoaded, which starts no search
        /// until it is true; volatile because it is written from an event handler and read without
        /// a lock.
        /// </summary>
        private volatile bool _hasLoadedVehicles;
        /// <summary>
        /// Keyed by ProcessId.ToString(). Filled by AddToCache as rows are added, and cleared at
        /// the start of each SearchAlarm and LoadAlarm, so it only holds rows from the current
        /// page. Notification handlers and HandleAlarm look rows up here rather than scanning the
        /// list.
        /// </summary>
        private readonly Dictionary<string, PeripheralAlarmModel> _dataCache = new Dictionary<string, PeripheralAlarmModel>();
        /// <summary>
        /// True while a query is in flight. OnLoaded and OnSearchVehicleAlarm set it and return
        /// early while it is set. StopQuery, SearchTimeout, the validation failures and the end of
        /// each Load* method clear it.
        /// </summary>
        private volatile bool _isOnSearching;
        /// <summary>
        /// Taken from the CUSTOM / USE_DIGITAL_DEV_ID app setting. When true, SearchAlarm and
        /// OnExport send device IDs bare ("12,34"); otherwise each ID is single-quoted
        /// ("'12','34'").
        /// </summary>
        private bool _useDigitalDevId;
        private readonly int _searchLimitCount = 100;
        /// <summary>
        /// Watchdog started with each search. Its 60-second interval matches the 60000 ms timeout
        /// passed to the search requests. Every response and error callback stops it, so
        /// SearchTimeout only runs when nothing came back in time.
        /// </summary>
        private readonly DispatcherTimer _searchTimer;
        /// <summary>
        /// 0 means no page is loaded; real pages start at 1, and ChangePageTo ignores values of 0
        /// or less.
        /// </summary>
        private int _currentPageIndex = 0;
        /// <summary>
        /// Its SelectedNodes supply the device IDs for every query and for export; checkboxes on,
        /// channels hidden.
        /// </summary>
        public VehicleTreeViewModel VehicleTreeVm { get; private set; }
        /// <summary>
        /// Subtype choices for the current MainType, rebuilt by RefreshAlarmTypeDataSource whenever
        /// MainType changes. The first entry is always "0" (all) when the list is not empty.
        /// </summary>
        public ObservableCollection<KeyValueModel> AlarmTypeDataSource { get; private set; }
        /// <summary>
        /// Handling-status filter: "0" all, "1" not yet handled, "2" confirmed, "3" false alarm.
        /// The selected Value string goes into SelectAlarmProcessStatus.
        /// </summary>
        public ObservableCollection<KeyValueModel> AlarmProcessType { get; private set; }
        public ObservableCollection<PeripheralAlarmModel> PeripheralAlarmDataSource { get; private set; }
        /// <summary>
        /// Main category choices whose Value strings are MainType codes; CheckUserPermission
        /// removes the ones the user may not see.
        /// </summary>
        public ObservableCollection<KeyValueModel> SearchTypeDataSource { get; private set; }
        public ObservableCollection<KeyValueModel> AlarmLevelDataSource { get; private set; }

        /// <summary>
        /// Timer tick handler: stops the timer first so it fires once, clears IsBusy through
        /// StopQuery, resets the search flag and shows the timeout tip.
        /// </summary>
        private void SearchTimeout(object sender, EventArgs e)
        {
            _searchTimer.Stop();
            StopQuery();
            _isOnSearching = false;
            ShowTip(ResourceHelper.FindKey("OprTimeOut"));
        }

        /// <summary>
        /// Assigning this property is how a page gets loaded: the setter forwards every value to
        /// ChangePageTo.
        /// </summary>
        public int CurrentPageIndex
        {
            get { return _currentPageIndex; }
            set
            {
                Set(() => CurrentPageIndex, ref _currentPageIndex, value);
                // Called on every assignment, whether or not Set saw a change, so assigning 1
                // while already on page 1 still re-runs the query; OnSearchVehicleAlarm relies on
                // that. Assigning 0 only resets the pager, because ChangePageTo ignores it.
                ChangePageTo(value);
            }
        }

        private int _totalCount = 0;
        /// <summary>
        /// Total row count reported by the server for the whole query, not the rows on this page.
        /// The pager uses it, OnExport refuses to start when it is 0, and handling notifications
        /// decrement it when they remove a row.
        /// </summary>
        public int TotalCount
        {
            get { return _totalCount; }
            set { Set(() => TotalCount, ref _totalCount, value); }
        }

        private int _recordPerPage;
        /// <summary>
        /// Page size sent as PageCount with each query; InitLocal sets it to 50.
        /// </summary>
        public int RecordPerPage
        {
            get { return _recordPerPage; }
            set
            {
                Set(() => RecordPerPage, ref _recordPerPage, value);
            }
        }

        private bool _showAlarmProcessType;

        /// <summary>
        /// Turned on in OnLoaded when the server version reaches the threshold. HandleAlarm reads
        /// it to decide whether a handled row is removed from the list or updated in place.
        /// </summary>
        public bool ShowAlarmProcessType
        {
            get { return _showAlarmProcessType; }
            set { Set(() => ShowAlarmProcessType, ref _showAlarmProcessType, value); }
        }

        private bool _showVehicleSearch;

        public bool ShowVehicleSearch
        {
            get { return _showVehicleSearch; }
            set { Set(() => ShowVehicleSearch, ref _showVehicleSearch, value); }
        }

        private bool _showAdasDetail;
        /// <summary>
        /// The Show*Detail flags are set by CheckUserPermission. OnAnalyseSelectedAlarm returns
        /// without opening a detail window when the flag for the alarm's category is false.
        /// </summary>
        public bool ShowAdasDetail
        {
            get { return _showAdasDetail; }
            set { Set(() => ShowAdasDetail, ref _showAdasDetail, value); }
        }
        private bool _showDsmDetail;
        public bool ShowDsmDetail
        {
            get { return _showDsmDetail; }
            set { Set(() => ShowDsmDetail, ref _showDsmDetail, value); }
        }

        private bool _showBsdDetail;
        public bool ShowBsdDetail
        {
            get { return _showBsdDetail; }
            set { Set(() => ShowBsdDetail, ref _showBsdDetail, value); }
        }

        private bool _showIoDetail;
        public bool ShowIoDetail
        {
            get { return _showIoDetail; }
            set { Set(() => ShowIoDetail, ref _showIoDetail, value); }
        }

        private bool _showFaceDetail;
        public bool ShowFaceDetail
        {
            get { return _showFaceDetail; }
            set { Set(() => ShowFaceDetail, ref _showFaceDetail, value); }
        }

        private bool _showFierceDriveDetail;
        public bool ShowFierceDriveDetail
        {
            get { return _showFierceDriveDetail; }
            set { Set(() => ShowFierceDriveDetail, ref _showFierceDriveDetail, value); }
        }

        private bool _showAlarmLevel;

        /// <summary>
        /// Hidden by the MainType setter for codes 103 and 200, shown for all other codes.
        /// </summary>
        public bool ShowAlarmLevel
        {
            get { return _showAlarmLevel; }
            set { Set(() => ShowAlarmLevel, ref _showAlarmLevel, value); }
        }

        private int _mainType;
        // 0 实时报警；101：DSM；103：BSD；113：北斗功能部件，112：激烈驾驶报警管理
        // 100：ADAS管理；104：实时监控管理； 200：人脸识别，201：非法上报
        public int MainType
        {
            get { return _mainType; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // category does not rebuild the subtype list or clear the results.
                if (Set(() => MainType, ref _mainType, value))
                {
                    // Rebuilds the subtype list for the new category and clears the current
                    // results, the page and the count. Switching from 0 to 100, for example,
                    // empties the grid and loads the ADAS subtypes the user is permitted to see.
                    RefreshAlarmTypeDataSource();
                    if (MainType == 103 || MainType == 200)
                    {
                        ShowAlarmLevel = false;
                    }
                    else
                    {
                        ShowAlarmLevel = true;
                    }

                    // Code 0 has no subtype list and code 234 has only the "all" entry, so the
                    // subtype picker is hidden for both.
                    if (value == 0 || value == 234)
                    {
                        ShowAlarmSubType = false;
                    }
                    else
                    {
                        ShowAlarmSubType = true;
                    }
                }
            }
        }

        private bool _ShowAlarmSubType;

        public bool ShowAlarmSubType
        {
            get { return _ShowAlarmSubType; }
            set { Set(() => ShowAlarmSubType, ref _ShowAlarmSubType, value); }
        }

        private bool _isBusy;
        /// <summary>
        /// True while a request is outstanding. Set on the calling thread when a request starts and
        /// cleared on the UI thread by StopQuery.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        private DateTime _beginTime;
        /// <summary>
        /// Compared with ConstDef.INVALID_GPS_TIME1 in OnLoaded to detect the first load, when it
        /// is replaced with the start of today.
        /// </summary>
        public DateTime BeginTime
        {
            get { return _beginTime; }
            set { Set(() => BeginTime, ref _beginTime, value); }
        }

        private DateTime _endTime;
        public DateTime EndTime
        {
            get { return _endTime; }
            set { Set(() => EndTime, ref _endTime, value); }
        }

        private int _alarmType;

        /// <summary>
        /// Selected subtype code; 0 means all. SearchAlarm and export send it, while LoadAlarm
        /// always sends SubType 0.
        /// </summary>
        public int AlarmType
        {
            get { return _alarmType; }
            set { Set(() => AlarmType, ref _alarmType, value); }
        }

        private int _alarmLevel;

        /// <summary>
        /// Selected level, 0 for all; sent by both query paths and by export.
        /// </summary>
        public int AlarmLevel
        {
            get { return _alarmLevel; }
            set { Set(() => AlarmLevel, ref _alarmLevel, value); }
        }

        private string _SelectAlarmProcessStatus;

        /// <summary>
        /// Holds a Value string from AlarmProcessType. SearchAlarm and export send it unchanged,
        /// LoadAlarm turns "0" into an empty string, and HandleAlarm treats "1" as the
        /// not-yet-handled filter.
        /// </summary>
        public string SelectAlarmProcessStatus
        {
            get { return _SelectAlarmProcessStatus; }
            set { Set(() => SelectAlarmProcessStatus, ref _SelectAlarmProcessStatus, value); }
        }
        private double _exportProgress;
        /// <summary>
        /// Written by the export progress callback through the dispatcher and set to 1 when the
        /// export succeeds.
        /// </summary>
        public double ExportProgress
        {
            get => _exportProgress;
            set => Set(() => ExportProgress, ref _exportProgress, value);
        }

        private bool _isExporting;
        public bool IsExporting
        {
            get => _isExporting;
            // Besides storing the flag, the setter asks ExportCommand to re-check CanExecute, so
            // the export button is disabled while an export runs. The null-conditional tolerates
            // the property being set before InitCommand has created the command.
            set
            {
                Set(() => IsExporting, ref _isExporting, value);
                ExportCommand?.RaiseCanExecuteChanged();
            }
        }

        private bool _supportExportAlarm = false;
        /// <summary>
        /// Filled in InitLocal from the config.enableAlarmExport XML permission; the view uses it
        /// to offer export at all.
        /// </summary>
        public bool SupportExportAlarm
        {
            get => _supportExportAlarm;
            set => Set(() => SupportExportAlarm, ref _supportExportAlarm, value);
        }

        /// <summary>
        /// Each command is wired in InitCommand to a private On* handler further down.
        /// </summary>
        public ICommand SearchVehicleAlarmCommand { get; private set; }

        public ICommand AnalyseSelectedAlarmCommand { get; private set; }
        public ICommand HandleCommand { get; private set; }
        public ICommand DeleteAlarmCommand { get; private set; }
        public ICommand LoadedCommand { get; private set; }
        public ICommand SelectAllCommand { get; private set; }
        public ICommand UnselectAllCommand { get; private set; }
        public ICommand BatchHandleCommand { get; private set; }
        public ICommand BatchDeleteCommand { get; private set; }
        public ICommand ResolveAddressCommand { get; private set; }
        /// <summary>
        /// Kept as DelegateCommand rather than ICommand so the IsExporting setter can call
        /// RaiseCanExecuteChanged.
        /// </summary>
        public DelegateCommand ExportCommand { get; private set; }

        [ImportingConstructor]
        public AlarmQueryViewModel(IEventAggregator eventAggregator, IJt808NetService jt808NetService, IAppSettingService appSettingService,
            AppGlobalData appGlobalData)
        {
            _eventAggregator = eventAggregator;
            _jt808NetService = jt808NetService;
            _appSettingService = appSettingService;
            _appGlobalData = appGlobalData;
            Subscribe();
            InitLocal();
            InitCommand();
            InitDataSource();
            // Until this event fires, _hasLoadedVehicles stays false and OnLoaded sets up dates
            // and permissions but starts no query.
            DeviceManager.Instance.LoadVechilesCompletedEvent += Instance_LoadVechilesCompletedEvent;
            // The 60-second interval matches the 60000 ms timeout given to the search requests.
            _searchTimer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(60) };
            _searchTimer.Tick += SearchTimeout;
        }
        private void Instance_LoadVechilesCompletedEvent(object sender, LoadVechilesCompletedEventArgs e)
        {
            _hasLoadedVehicles = true;
        }

        /// <summary>
        /// Loads the given page. For MainType 0 it uses the general getAlarmResultList query; for
        /// any other category it uses the getPeripheralAlarmList query. Index 0 or less is a reset
        /// and sends nothing.
        /// </summary>
        private void ChangePageTo(int index)
        {
            if (index <= 0)
            {
                return;
            }
            if (MainType == 0)
            {
                LoadAlarm(index, RecordPerPage);
                return;
            }
            SearchAlarm(index, RecordPerPage);
        }

        private void Subscribe()
        {
            // The true argument is Prism's keepSubscriberReferenceAlive, so the handler stays
            // subscribed by a strong reference. Only the "EvidenceCenterModule" name triggers
            // OnLoaded.
            _eventAggregator.GetEvent<LoadModuleEvent>()
                .Subscribe(moduleName =>
                {
                    if (moduleName != "EvidenceCenterModule")
                    {
                        return;
                    }
                    OnLoaded();
                }, true);
            // Alarms handled elsewhere are sent with handle status 1 and empty content, with no
            // callbacks and with tips suppressed. On success, HandleAlarm still updates or removes
            // the matching row here.
            _eventAggregator.GetEvent<HandleActiveSafeAlarmEvent>().Subscribe(p =>
            {
                HandleAlarm(new List<PeripheralAlarmModel> { p }, 1, string.Empty, null, null, false);
            });
            // Runs on the UI thread. It copies the uploaded attachment URL onto the cached row
            // with the same ProcessId, so a later detail view finds a URL that starts with http.
            // Any exception is only logged.
            _eventAggregator.GetEvent<AttachmentUploadSuccessEvent>().Subscribe(p => 
            { 
                try 
                { 
                    if (p == null) 
                        return; 
                    if (_dataCache.ContainsKey(p.ProcessId.ToString()))
                    { 
                        _dataCache[p.ProcessId.ToString()].AttachmentUrl = p.AttachmentUrl; 
                    } 
                } catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);
            // ProcessIds is a comma-separated list, so "12,34" touches two rows. Ids not in the
            // cache, because they are on another page or from another query, are ignored.
            _eventAggregator.GetEvent<AlarmHandleNotifyEvent>()
                .Subscribe(notify =>
                {
                    notify.ProcessIds.Split(',').ToList()
                        .ForEach(processId =>
                        {
                            if (_dataCache.ContainsKey(processId))
                            {
                                if (MainType == 0)
                                {
                                    // In the general list (MainType 0) a handled alarm is removed
                                    // from the grid. Remove returns false for a row that is
                                    // already gone, so a repeated id does not lower the count
                                    // twice, and the count never drops below 0.
                                    if (PeripheralAlarmDataSource.Remove(_dataCache[processId]))
                                    {
                                        TotalCount = TotalCount == 0 ? 0 : TotalCount - 1;
                                    }
                                }
                                else
                                {
                                    // In category views the row stays and its handling fields are
                                    // refreshed in place from the notification.
                                    _dataCache[processId].HandleStatus = notify.HandleResult;
                                    _dataCache[processId].HandleStatusDes = PeripheralAlarmHelper.GetHandleStatusDes(notify.HandleResult);
                                    _dataCache[processId].HandlePerson = notify.Handler;
                                    _dataCache[processId].HandleWay = notify.HandleContent;
                                }
                            }
                        });
                }, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(_ =>
            {
                // Releases the tree view model's own subscriptions when the shell closes.
                VehicleTreeVm?.Unsubscribe();
            });
        }

        /// <summary>
        /// Sets the starting UI state and reads the settings and permissions that do not depend on
        /// the server.
        /// </summary>
        private void InitLocal()
        {
            ShowVehicleSearch = true;
            // _mainType already defaults to 0, so Set reports no change and no refresh runs here.
            // That matters because AlarmTypeDataSource is only created on the next lines;
            // RefreshAlarmTypeDataSource's null check also covers this case.
            MainType = 0;
            ShowAlarmLevel = true;
            AlarmTypeDataSource = new ObservableCollection<KeyValueModel>();
            PeripheralAlarmDataSource = new ObservableCollection<PeripheralAlarmModel>();
            VehicleTreeVm = new VehicleTreeViewModel() { IsSupportCheck = true, ShowChannels = false };
            RecordPerPage = 50;
            // Page 0 sends no query: ChangePageTo ignores it.
            CurrentPageIndex = 0;
            TotalCount = 0;
            var useDigitalDevId = _appSettingService.GetAppSetting("CUSTOM", "USE_DIGITAL_DEV_ID", "0");
            // Only the exact value "1", after trimming, enables bare device IDs. The "0" default
            // and any other text keep quoted IDs.
            _useDigitalDevId = useDigitalDevId.Trim() == "1";

            // Check if export is supported
            SupportExportAlarm = UserPrivilegeManager.Instance.HasXmlPermission("config.enableAlarmExport");
        }

        private void InitCommand()
        {
            SearchVehicleAlarmCommand = new DelegateCommand(OnSearchVehicleAlarm);
            AnalyseSelectedAlarmCommand = new DelegateCommand<PeripheralAlarmModel>(OnAnalyseSelectedAlarm);
            HandleCommand = new DelegateCommand<PeripheralAlarmModel>(OnHandle);
            DeleteAlarmCommand = new DelegateCommand<PeripheralAlarmModel>(OnDeleteAlarm);
            LoadedCommand = new DelegateCommand(OnLoaded);
            SelectAllCommand = new DelegateCommand(OnSelectAll);
            UnselectAllCommand = new DelegateCommand(OnUnselectAll);
            BatchHandleCommand = new DelegateCommand(OnBatchHandle);
            BatchDeleteCommand = new DelegateCommand(OnBatchDelete);
            ResolveAddressCommand = new DelegateCommand<PeripheralAlarmModel>(OnResolveAddress);
            // Export can run only while no other export is in progress; IsExporting's setter
            // raises the re-check.
            ExportCommand = new DelegateCommand(OnExport, () => !IsExporting);
        }

        /// <summary>
        /// Builds the fixed filter lists. The subtype list depends on MainType and is rebuilt
        /// separately.
        /// </summary>
        private void InitDataSource()
        {
            InitAlarmTypeDataSource();
            InitAlarmLevelDataSource();
            AlarmProcessType = new ObservableCollection<KeyValueModel>()
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = 0.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("EvidenceAnalyseHandleStatusNotYet"),Value = 1.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("EvidenceAnalyseHandleStatusConfirmed"),Value = 2.ToString() },
                new KeyValueModel(){ Name = ResourceHelper.FindKey("EvidenceAnalyseHandleStatusFalseAlarm"),Value = 3.ToString() }
            };
            // Starts with "0", so queries are unfiltered by handling status until the user picks
            // another value.
            SelectAlarmProcessStatus = AlarmProcessType[0].Value;
            // Values are the MainType codes the query methods branch on. The list is complete
            // here, and CheckUserPermission removes entries on each load.
            SearchTypeDataSource = new ObservableCollection<KeyValueModel>()
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"), Value=0.ToString()},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("MainTypeAdas"), Value=100.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("MainTypeDsm"),Value = 101.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("MainTypeBsd"),Value = 103.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("MainTypeJt808"),Value = 1.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("MainTypeFaceRecognition"),Value = 200.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("MainTypeIllagalReport"),Value = 201.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("MainTypeGnss"),Value = 113.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("MainTypeMonitor"),Value = 104.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("Jt808FiercelyDriveAlarm"),Value = 112.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("ActiveSafeDriverIdentityAlarm"),Value = 56.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("ActiveSafeVehicleStatusAlarm"),Value = 57.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("ActiveSafeDrivingStatusAlarm"),Value = 64.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("ActiveSafeVehicleFailureAlarm"),Value = 65.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("ActiveSafeEpidemicControlAlarm"),Value = 203.ToString()},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808WeightLimitAlarm"), Value=114.ToString()},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808HeightLimitAlarm"), Value=115.ToString()},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("KeywordAlarm"), Value=204.ToString()}
            };
            // Code 234 is offered only in the Bolide custom build; CheckUserPermission also
            // removes it for every other build.
            if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.Bolide.ToString())
                SearchTypeDataSource.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("DriverIdentitySimilarType7"), Value = 234.ToString() });
        }

        /// <summary>
        /// Resets the filters and results after a category change. AlarmType is set to 0 and then
        /// raised explicitly, because Set raises nothing when it was already 0, and the rebuilt
        /// combo box still needs to re-read the selection. CurrentPageIndex = 0 clears the pager
        /// without querying.
        /// </summary>
        private void RefreshAlarmTypeDataSource()
        {
            if (AlarmTypeDataSource != null)
            {
                AlarmTypeDataSource?.Clear();
                InitAlarmTypeDataSource();
                AlarmType = 0;
                RaisePropertyChanged(() => AlarmType);
                AlarmLevel = 0;
                PeripheralAlarmDataSource.Clear();
                CurrentPageIndex = 0;
                TotalCount = 0;
            }
        }

        /// <summary>
        /// Fills AlarmTypeDataSource for the current MainType. Each branch builds a list whose
        /// first entry is "0" (all), and the remaining Values are the subtype codes sent to the
        /// server. They do not always match the number in the resource key, so change them
        /// separately. A MainType with no branch, such as 0, leaves the list null and the
        /// collection empty.
        /// </summary>
        private void InitAlarmTypeDataSource()
        {
            List<KeyValueModel> alarmSubTypes = null;

            if (MainType == 100)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType2"), Value=2.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType3"), Value=3.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType4"), Value=4.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType5"), Value=5.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType6"), Value=6.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType7"), Value=7.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType8"), Value=8.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType9"), Value=9.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType16"), Value=16.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType17"), Value=17.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType18"), Value=18.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType19"), Value=19.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType20"), Value=20.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasPCarAisleAlarm"), Value=21.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("0x10024"), Value=22.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType23"), Value=23.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType24"), Value=24.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType25"), Value=25.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType1F"), Value=31.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType32"), Value=32.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType33"), Value=33.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType34"), Value=34.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AdasAlarmSubType35"), Value=35.ToString()},
                };
                // Keeps "0" and every subtype for which the user holds analyse.adas.<value>. A
                // user holding only analyse.adas.1, for example, gets {0, 1}. The DSM, IO and BSD
                // lists below are filtered the same way under their own prefixes.
                alarmSubTypes = alarmSubTypes.Where(t => t.Value == "0" || UserPrivilegeManager.Instance.HasXmlPermission($"analyse.adas.{t.Value}")).ToList();
            }
            else if (MainType == 101)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType2"), Value=2.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType3"), Value=3.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType4"), Value=4.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType5"), Value=5.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType6"), Value=6.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType7"), Value=7.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType16"), Value=16.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType17"), Value=17.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType18"), Value=18.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType19"), Value=19.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubTypeF"), Value=15.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType22"), Value=22.ToString()},

                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType52"), Value=82.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType53"), Value=83.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType54"), Value=84.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType85"), Value=85.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType15"), Value=21.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType55"), Value=23.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType56"), Value=24.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType88"), Value=88.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType89"), Value=89.ToString()},

                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType60"), Value=96.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType61"), Value=97.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType62"), Value=25.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType1A"), Value=26.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType1B"), Value=27.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType81"), Value=129.ToString()}
                };
                // Same permission filter, under the analyse.dsm prefix.
                alarmSubTypes = alarmSubTypes.Where(t => t.Value == "0" || UserPrivilegeManager.Instance.HasXmlPermission($"analyse.dsm.{t.Value}")).ToList();
            }
            else if (MainType == 200)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("FaceRecognitionBlackList"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("FaceRecognitionWhiteList"), Value=2.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("FaceRecognitionRedList"), Value=3.ToString()},
                };
            }
            else if (MainType == 201)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType2"), Value=2.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType3"), Value=3.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType4"), Value=4.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType5"), Value=5.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType6"), Value=6.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType7"), Value=7.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType8"), Value=8.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType9"), Value=9.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType10"), Value=10.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType11"), Value=11.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType12"), Value=12.ToString()},

                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType78"), Value=120.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType79"), Value=121.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType80"), Value=128.ToString()},

                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType91"), Value=145.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType92"), Value=146.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType93"), Value=147.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType94"), Value=148.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("IoAlarmSubType95"), Value=149.ToString()},
                };
                // Same permission filter, under the analyse.io prefix, for the category with code
                // 201.
                alarmSubTypes = alarmSubTypes.Where(t => t.Value == "0" || UserPrivilegeManager.Instance.HasXmlPermission($"analyse.io.{t.Value}")).ToList();
            }
            else if (MainType == 103)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808BsdAlarmSubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808BsdAlarmSubType2"), Value=2.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808BsdAlarmSubType3"), Value=3.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808BsdAlarmSubType4"), Value=4.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808BsdAlarmSubType5"), Value=5.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808BsdAlarmSubType9"), Value=9.ToString()},
                                                            new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808BsdAlarmSubType10"), Value=10.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808BsdAlarmSubType11"), Value=11.ToString()}
                };
                // Same permission filter, under the analyse.bsd prefix.
                alarmSubTypes = alarmSubTypes.Where(t => t.Value == "0" || UserPrivilegeManager.Instance.HasXmlPermission($"analyse.bsd.{t.Value}")).ToList();
            }
            else if (MainType == 113)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808GnssAlarmSubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808GnssAlarmSubType2"), Value=2.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808GnssAlarmSubType3"), Value=3.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808GnssAlarmSubType4"), Value=4.ToString()},
                };
            }
            else if (MainType == 112)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType2"), Value=2.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType3"), Value=3.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType4"), Value=4.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType5"), Value=5.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType6"), Value=6.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808FiercelyDriveAlarmSubType7"), Value=7.ToString()},
                };
            }
            else if (MainType == 104)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808MonitorAlarmSubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808MonitorAlarmSubType80"), Value=128.ToString()},
                };
            }
            else if (MainType == 1)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("0x10024"), Value=11.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("AlarmSupervisorAlarmType13"), Value=49.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("0x10115"), Value=151.ToString()},

                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType60"), Value=241.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808DsmAlarmSubType52"), Value=291.ToString()},
                };
            }
            else if (MainType == 56)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType2"), Value=2.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType3"), Value=3.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType4"), Value=4.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDriverIdentitySubType0"), Value=5.ToString()},
                };
            }
            else if (MainType == 57)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType1"), Value=256.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType2"), Value=512.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType3"), Value=768.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType4"), Value=1024.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType5"), Value=1280.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType6"), Value=1536.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType7"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleStatusSubType8"), Value=2.ToString()},
                };
            }
            else if (MainType == 64)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType1"), Value=256.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType2"), Value=512.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType3"), Value=768.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType4"), Value=1024.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType5"), Value=1280.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeDrivingStatusSubType6"), Value=1.ToString()},
                };
            }
            else if (MainType == 65)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType1"), Value=256.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType2"), Value=512.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType3"), Value=768.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType4"), Value=1024.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType5"), Value=1280.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType6"), Value=1536.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType7"), Value=1792.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType8"), Value=2048.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeVehicleFailureSubType9"), Value=2304.ToString()},
                };
            }
            else if (MainType == 203)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeEpidemicControlAlarmSubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeEpidemicControlAlarmSubType2"), Value=2.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("ActiveSafeEpidemicControlAlarmSubType4"), Value=4.ToString()}
                };
            }
            else if (MainType == 114)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808WeightLimitAlarmSubType1"), Value=1.ToString()},
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808WeightLimitAlarmSubType2"), Value=2.ToString()},
                };
            }
            else if (MainType == 115)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808HeightLimitAlarmSubType1"), Value=1.ToString()},
                };
            }
            else if (MainType == 204)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"), Value = "0"},
                };
            }
            else if (MainType == 234)
            {
                alarmSubTypes = new List<KeyValueModel>
                {
                    new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"), Value = "0"},
                };
            }
            // The list is added into the existing collection rather than replacing it, so bindings
            // to AlarmTypeDataSource stay valid.
            if (alarmSubTypes != null && alarmSubTypes.Any())
            {
                alarmSubTypes.ForEach(s => { AlarmTypeDataSource.Add(s); });
            }
        }

        /// <summary>
        /// Level filter: 0 for all, otherwise levels 1 to 3.
        /// </summary>
        private void InitAlarmLevelDataSource()
        {
            AlarmLevelDataSource = new ObservableCollection<KeyValueModel>()
            {
                 new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmSubTypeAll"),Value = "0" },
                 new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmLevel1"), Value=1.ToString()},
                 new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmLevel2"), Value=2.ToString()},
                 new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808AlarmLevel3"), Value=3.ToString()}
            };
        }

        /// <summary>
        /// Validates the range, clears the current page and sends getPeripheralAlarmList for the
        /// selected category. On a bad range it stops the timer and clears the search flag itself,
        /// because no response callback will run; IsBusy is not yet set at that point.
        /// </summary>
        private void SearchAlarm(int pageIndex, int pageSize)
        {
            // The end must be strictly after the start; equal times are rejected too.
            if (EndTime <= BeginTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                _searchTimer.Stop();
                _isOnSearching = false;
                return;
            }
            // The span is measured in days, including fractions. A search from 00:00:00 to
            // 23:59:59 on the same day is about 0.99999 days and passes a limit of 1; the same
            // search over two whole days would be rejected.
            var timeIntervalValid = (EndTime - BeginTime).TotalDays <= _appGlobalData.MaxSearchTimeInterval;
            if (!timeIntervalValid)
            {
                ShowTip(string.Format(ResourceHelper.FindKey("QueryTimeExceedsLimit"), _appGlobalData.MaxSearchTimeInterval));
                _searchTimer.Stop();
                _isOnSearching = false;
                return;
            }
            PeripheralAlarmDataSource.Clear();
            TotalCount = 0;
            // Clearing the cache together with the list keeps notification handlers from touching
            // rows of the previous page.
            _dataCache.Clear();
            // Two selected nodes 12 and 34 become "12,34" with digital IDs, or "'12','34'"
            // otherwise.
            var devIds = _useDigitalDevId ? string.Join(",", VehicleTreeVm.SelectedNodes.Select(d => d.NodeId).ToList()) : string.Join(",", VehicleTreeVm.SelectedNodes.Select(d => $"'{d.NodeId}'").ToList());

            // Times are padded by hand to yyyy-MM-dd HH:mm:ss, so 9:05:03 is sent as "09:05:03".
            var request = new GetPeripheralAlarmRequestModel()
            {
                Cmd = "getPeripheralAlarmList",
                DevIds = devIds,
                StartTime = $"{BeginTime.Year}-{BeginTime.Month.ToString().PadLeft(2, '0')}-{BeginTime.Day.ToString().PadLeft(2, '0')} {BeginTime.Hour.ToString().PadLeft(2, '0')}:{BeginTime.Minute.ToString().PadLeft(2, '0')}:{BeginTime.Second.ToString().PadLeft(2, '0')}",
                EndTime = $"{EndTime.Year}-{EndTime.Month.ToString().PadLeft(2, '0')}-{EndTime.Day.ToString().PadLeft(2, '0')} {EndTime.Hour.ToString().PadLeft(2, '0')}:{EndTime.Minute.ToString().PadLeft(2, '0')}:{EndTime.Second.ToString().PadLeft(2, '0')}",
                Level = AlarmLevel,
                MainType = MainType,
                SubType = AlarmType,
                PageCount = pageSize,
                PageIndex = pageIndex,
                HandleStatus = SelectAlarmProcessStatus
            };
            IsBusy = true;
            // The response handler stops the watchdog, then picks the parser for the current
            // MainType. Each parser returns the server's Status, and a thrown exception counts as
            // -1. Status 0 shows the success tip, even after a "no data" tip; anything else shows
            // the failure tip. A MainType with no branch leaves result at 0.
            _jt808NetService.WebSocketRequest<GetPeripheralAlarmRequestModel>(request, jsonData =>
            {
                _searchTimer.Stop();
                var result = 0;
                try
                {
                    if (MainType == 100)
                    {
                        result = GetAdasDatas(jsonData);
                    }
                    else if (MainType == 101)
                    {
                        result = GetDsmDatas(jsonData);
                    }
                    else if (MainType == 200)
                    {
                        result = GetFaceRecognitionDatas(jsonData);
                    }
                    else if (MainType == 234)
                    {
                        result = GetBlackListMatchingDatas(jsonData);
                    }
                    else if (MainType == 201)
                    { 
                        result = GetIllegalReportingDatas(jsonData);
                    } 
                    else if (MainType == 103)
                    {
                        result = GetBsdDatas(jsonData);
                    }
                    else if (MainType == 102)
                    {
                        result = GetTpmsDatas(jsonData);
                    }
                    else if (MainType == 113)
                    {
                        result = GetGnssDatas(jsonData);
                    }
                    else if (MainType == 104)
                    {
                        result = GetMonitorDatas(jsonData);
                    }
                    else if (MainType == 1)
                    {
                        result = GetJt808Datas(jsonData);
                    }
                    else if (MainType == 112)
                    {
                        result = GetFiercelyDriveDatas(jsonData);
                    }
                    else if (MainType == 114)
                    {
                        result = GetWeightLimitDatas(jsonData);
                    }
                    else if (MainType == 115)
                    {
                        result = GetHeightLimitDatas(jsonData);
                    }
                    else if (PeripheralAlarmHelper.IsActiveSafeAlarmType(MainType))
                    {
                        result = GetActiveSafeDatas(jsonData);
                    }
                    else if (MainType == 204)
                    {
                        result = GetKeywordDatas(jsonData);
                    }
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                    result = -1;
                }
                ShowTip(result == 0 ? ResourceHelper.FindKey("SearchSuccess") : ResourceHelper.FindKey("SearchFailed"));
                StopQuery();
            }, () =>
            {
                _searchTimer.Stop();
                StopQuery();
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 60000);
        }

        /// <summary>
        /// Every Get*Datas parser follows the same pattern. It deserializes its own result model;
        /// when Status is 0 and the records are present, it sets TotalCount and hands them to the
        /// matching Load* method. When Status is 0 but the page is empty, it resets the pager and
        /// shows the no-data tip. The Status is returned for SearchAlarm's tip.
        /// </summary>
        private int GetWeightLimitDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetWeightLimitAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.WeightLimts != null && result.WeightLimts.Any())
                {
                    TotalCount = result.Total;
                    LoadWeightLimitData(result.WeightLimts);
                }
                else
                {
                    // The reset is posted to the UI dispatcher because this runs in the websocket
                    // callback. Assigning 0 cannot trigger another query, because ChangePageTo
                    // ignores it.
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetHeightLimitDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetHeightLimitAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.HeightLimts != null && result.HeightLimts.Any())
                {
                    TotalCount = result.Total;
                    LoadHeightLimitData(result.HeightLimts);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetDsmDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralDsmAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                // Unlike the other parsers, the DSM parser sets TotalCount before the emptiness
                // check, so the server's total is shown even when this page has no records.
                TotalCount = result.Total;
                if (result.DsmRecords != null && result.DsmRecords.Any())
                {
                    LoadDsmData(result.DsmRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetAdasDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralAdasAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.AdasRecords != null && result.AdasRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadAdasData(result.AdasRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        /// <summary>
        /// Code 234 results use a different model, and LoadBlackListMatchingData reads its DevIdno
        /// and DateTime fields.
        /// </summary>
        private int GetBlackListMatchingDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralBlackListMatchingResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.BlackListMatchingRecords != null && result.BlackListMatchingRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadBlackListMatchingData(result.BlackListMatchingRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetFaceRecognitionDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralFaceRecognitionAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.FaceRecognitionRecords != null && result.FaceRecognitionRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadFaceRecognitionData(result.FaceRecognitionRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetIllegalReportingDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GeReportIllegallyAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.IllegallyReportRecords != null && result.IllegallyReportRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadIllegallyReportRecordsData(result.IllegallyReportRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetBsdDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralBsdAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.BsdRecords != null && result.BsdRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadBsdData(result.BsdRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetKeywordDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetKeywordAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.KeywordAlarms != null && result.KeywordAlarms.Any())
                {
                    TotalCount = result.Total;
                    LoadKeywordAlarmData(result.KeywordAlarms);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        /// <summary>
        /// Reached for MainType 102, which SearchAlarm maps to this parser.
        /// </summary>
        private int GetTpmsDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetSuBiaoPeripheralTpmsAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.TpmsRecords != null && result.TpmsRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadSuBiaoTpmsData(result.TpmsRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetGnssDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralGnssAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.GnssRecords != null && result.GnssRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadGnssData(result.GnssRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetMonitorDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralMonitorAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.MonitorRecords != null && result.MonitorRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadMonitorData(result.MonitorRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetJt808Datas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralJt808AlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.Jt808Records != null && result.Jt808Records.Any())
                {
                    TotalCount = result.Total;
                    LoadJt808Data(result.Jt808Records);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetFiercelyDriveDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralFiercelyDriveAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.FiercelyDriveRecords != null && result.FiercelyDriveRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadFiercelyDriveData(result.FiercelyDriveRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        private int GetActiveSafeDatas(string jsonData)
        {
            var result = JsonHelper.DeserializeJsonToObject<GetPeripheralActiveSafeAlarmResultModel>(jsonData);
            if (result.Status == 0)
            {
                if (result.ActiveSafeRecords != null && result.ActiveSafeRecords.Any())
                {
                    TotalCount = result.Total;
                    LoadActiveSafeData(result.ActiveSafeRecords);
                }
                else
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { CurrentPageIndex = 0; });
                    ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    _isOnSearching = false;
                }
            }
            return result.Status;
        }

        /// <summary>
        /// Every Load* method follows the same steps. For each record it skips rows with an empty
        /// DevId or AlarmTime and looks the device up in DeviceManager. It converts the record
        /// through PeripheralAlarmHelper and, when the result is not null, adds it to the grid, the
        /// cache and the address queue on the UI thread. The search flag is cleared once the loop
        /// has queued everything.
        /// </summary>
        private void LoadActiveSafeData(List<ActiveSafeDataModel> activeSafeDatas)
        {
            activeSafeDatas?.ForEach(activeSafe =>
            {
                if (string.IsNullOrEmpty(activeSafe.DevId) || string.IsNullOrEmpty(activeSafe.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(activeSafe.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToActiveSafeModel(activeSafe, device);

                if (data != null)
                {
                    // The collection is bound to the view, so adding to it and to the cache
                    // happens through the dispatcher. Keeping both in one block keeps the list and
                    // _dataCache in step.
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadFiercelyDriveData(List<FiercelyDriveDataModel> fiercelyDriveDatas)
        {
            fiercelyDriveDatas?.ForEach(fiercelyDrive =>
            {
                if (string.IsNullOrEmpty(fiercelyDrive.DevId) || string.IsNullOrEmpty(fiercelyDrive.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(fiercelyDrive.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToFiercelyDriveModel(fiercelyDrive, device); 

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadJt808Data(List<Jt808DataModel> jt808Datas)
        {
            jt808Datas?.ForEach(monitor =>
            {
                if (string.IsNullOrEmpty(monitor.DevId) || string.IsNullOrEmpty(monitor.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(monitor.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToJt808Model(monitor, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadWeightLimitData(List<WeightLimitDataModel> weightLimitDatas)
        {
            weightLimitDatas?.ForEach(monitor =>
            {
                if (string.IsNullOrEmpty(monitor.DevId) || string.IsNullOrEmpty(monitor.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(monitor.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToWeightLimitModel(monitor, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }
        private void LoadHeightLimitData(List<HeightLimitDataModel> heightLimitDatas)
        {
            heightLimitDatas?.ForEach(monitor =>
            {
                if (string.IsNullOrEmpty(monitor.DevId) || string.IsNullOrEmpty(monitor.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(monitor.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToHeightLimitModel(monitor, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadKeywordAlarmData(List<KeywordDataModel> keywordAlarms)
        {
            keywordAlarms?.ForEach(kw =>
            {
                if (string.IsNullOrEmpty(kw.DevId) || string.IsNullOrEmpty(kw.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(kw.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToKeywordModel(kw, device);
                if (data != null)
                {
                    // The server's keyword alarm code is replaced with its display name from
                    // KeywordLibManager before the row is shown.
                    data.AlarmType = KeywordLibManager.Instance.GetAlarmName(kw.AlarmType);
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadSuBiaoTpmsData(List<SuBiaoTpmsDataModel> tpmsDatas)
        {
            // Unlike several other Load* methods, this one does not null-check the list;
            // GetTpmsDatas only calls it with a non-empty list.
            tpmsDatas.ForEach(tpms =>
            {
                if (string.IsNullOrEmpty(tpms.DevId) || string.IsNullOrEmpty(tpms.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(tpms.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToSuBiaoTpmsModel(tpms, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadBsdData(List<BsdDataModel> bsdDatas)
        {
            bsdDatas.ForEach(bsd =>
            {
                if (string.IsNullOrEmpty(bsd.DevId) || string.IsNullOrEmpty(bsd.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(bsd.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToBsdModel(bsd, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadMonitorData(List<MonitorDataModel> monitorDatas)
        {
            monitorDatas?.ForEach(monitor =>
            {
                if (string.IsNullOrEmpty(monitor.DevId) || string.IsNullOrEmpty(monitor.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(monitor.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToMonitorModel(monitor, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }

            });
            _isOnSearching = false;
        }

        private void LoadGnssData(List<GnssDataModel> gnssDatas)
        {
            gnssDatas.ForEach(gnss =>
            {
                if (string.IsNullOrEmpty(gnss.DevId) || string.IsNullOrEmpty(gnss.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(gnss.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToGnssModel(gnss, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadAdasData(List<AdasDataModel> adasDatas)
        {
            adasDatas.ForEach(adas =>
            {
                if (string.IsNullOrEmpty(adas.DevId) || string.IsNullOrEmpty(adas.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(adas.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToAdasModel(adas, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadDsmData(List<DsmDataModel> dsmDatas)
        {
            dsmDatas.ForEach(dsm =>
            {
                if (string.IsNullOrEmpty(dsm.DevId) || string.IsNullOrEmpty(dsm.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(dsm.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToDsmModel(dsm, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadIllegallyReportRecordsData(List<IllegallyReportModel> frDatas)
        {
            frDatas.ForEach(fr =>
            {
                if (string.IsNullOrEmpty(fr.DevId) || string.IsNullOrEmpty(fr.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(fr.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToIllegalReportingModel(fr, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadBlackListMatchingData(List<BlackListMatchingDataModel> frDatas)
        {
            frDatas.ForEach(fr =>
            {
                // Black-list records carry their device in DevIdno and their time in DateTime
                // rather than DevId and AlarmTime.
                if (string.IsNullOrEmpty(fr.DevIdno) || string.IsNullOrEmpty(fr.DateTime)) return;
                var device = DeviceManager.Instance.GetDevice(fr.DevIdno);
                var data = PeripheralAlarmHelper.ConvertJsonToBlackListModel(fr, device);
                // Records whose device is not known locally are dropped, even if the conversion
                // above produced a model.
                if (device == null) return;

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        private void LoadFaceRecognitionData(List<FaceRecognitionModel> frDatas)
        {
            frDatas.ForEach(fr =>
            {
                if (string.IsNullOrEmpty(fr.DevId) || string.IsNullOrEmpty(fr.AlarmTime)) return;
                var device = DeviceManager.Instance.GetDevice(fr.DevId);
                var data = PeripheralAlarmHelper.ConvertJsonToFrModel(fr, device);

                if (data != null)
                {
                    DispatcherHelper.Run(() =>
                    {
                        PeripheralAlarmDataSource.Add(data);
                        AddToCache(data);
                        AddInstantAddrRequest(data);
                    });
                }
            });
            _isOnSearching = false;
        }

        /// <summary>
        /// Resolves the address on the client. It only acts when Location contains both "." and
        /// ",", which is how a coordinate pair is written. A cached entry whose latLng text equals
        /// Location is used first; otherwise the helper is asked for an address and the result
        /// replaces Location.
        /// </summary>
        private void GetAddressByClient(PeripheralAlarmModel model)
        {
            if (model.Location.Contains(".") && model.Location.Contains(","))
            {
                var addressInfo = ClientAddressResolutionHelper.Instance.lsAddress.FirstOrDefault(x => x.latLng == model.Location);
                if (addressInfo != null)
                {
                    model.Location = addressInfo.Address;
                }
                else
                {
                    //中心坐标系是百度坐标系，调用高德地址时需要转换一下坐标
                    model.Location = ClientAddressResolutionHelper.Instance.GetAMAPAddressByType(model.Lat, model.Lng, true);
                }
            }
        }

        /// <summary>
        /// Queues address resolution for a new row. Users holding the LimitMapApiRequest right get
        /// no lookups at all, and rows with an invalid position are skipped.
        /// </summary>
        private void AddInstantAddrRequest(PeripheralAlarmModel data)
        {
            if (!UserPrivilegeManager.Instance.HasXmlPermission(XmlRight.OtherRight.LimitMapApiRequest))
            {
                if (CommonHelper.IsValidPosition(data.Lng, data.Lat))
                {
                    // The client path is taken only when the config selects client-side resolution
                    // and the current map type is Amap; every other combination goes through
                    // PositionManager.
                    var useClient = ConfigHelper.GetAppConfig(ConfigHelper.UseClientAddressrResolution) == ((int)AddressResovleRight.UseClient).ToString();
                    if (useClient && (AppHelper.Instance.GetMapType() == (int)MapType.Amap))
                    {
                        //中心坐标系是百度坐标系，调用高德地址时需要转换一下坐标
                        GetAddressByClient(data);
                    }
                    else
                    {
                        var latFixed = data.Lat;
                        var lngFixed = data.Lng;
                        double lng = 0, lat = 0;
                        // The GPS fix is given longitude first and latitude second and writes the
                        // corrected pair into lng and lat.
                        CommonHelper.GeoDecodeFixGps((double)lngFixed, (double)latFixed, ref lng, ref lat);
                        lngFixed = lng;
                        latFixed = lat;

                        // Coordinates are written with the invariant culture so the decimal
                        // separator is "." whatever the user's locale. ProcessId is used as the
                        // request Id, and the row is passed along with the request.
                        PositionManager.Instance.AddInstantRequest(new PositionParam
                        {
                            DevId = data.DevId,
                            Id = data.ProcessId,
                            Latitude = latFixed.ToString(CultureInfo.InvariantCulture),
                            Longitude = lngFixed.ToString(CultureInfo.InvariantCulture)
                        }, data);
                    }
                }
            }
        }
        /// <summary>
        /// Tips go out through the event aggregator, so this can be called from any callback
        /// without touching the view.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        /// <summary>
        /// Ends a query. The flag is cleared at once, while IsBusy is changed through the UI
        /// dispatcher because this is usually called from a websocket callback.
        /// </summary>
        private void StopQuery()
        {
            _isOnSearching = false;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
            });

        }

        /// <summary>
        /// The first model stored for a ProcessId wins. A later duplicate is still added to the
        /// grid by the caller, but notifications only reach the cached instance.
        /// </summary>
        private void AddToCache(PeripheralAlarmModel model)
        {
            if (model == null) return;
            if (!_dataCache.ContainsKey(model.ProcessId.ToString()))
            {
                _dataCache.Add(model.ProcessId.ToString(), model);
            }
        }

        /// <summary>
        /// Loads one page of the general alarm list (MainType 0), with the same range checks as
        /// SearchAlarm. MainType and SubType are always sent as 0, and device IDs are always quoted
        /// regardless of the digital-ID setting. IsBusy is set before the old rows are cleared.
        /// </summary>
        private void LoadAlarm(int pageIndex, int pageCount)
        {
            if (EndTime <= BeginTime)
            {
                ShowTip(ResourceHelper.FindKey("SearchTimeIntervalInvalid"));
                _searchTimer.Stop();
                _isOnSearching = false;
                return;
            }
            var timeIntervalValid = (EndTime - BeginTime).TotalDays <= _appGlobalData.MaxSearchTimeInterval;
            if (!timeIntervalValid)
            {
                ShowTip(string.Format(ResourceHelper.FindKey("QueryTimeExceedsLimit"), _appGlobalData.MaxSearchTimeInterval));
                _searchTimer.Stop();
                _isOnSearching = false;
                return;
            }
            IsBusy = true;
            PeripheralAlarmDataSource.Clear();
            TotalCount = 0;
            _dataCache.Clear();
            var handleStatus = string.Empty;
            // "0" (all) is sent as an empty string, so the server applies no handling-status
            // filter; any other value is sent as is.
            if (SelectAlarmProcessStatus != 0.ToString())
            {
                handleStatus = SelectAlarmProcessStatus.ToString();
            }
            var request = new GetAlarmResultListRequest()
            {
                Cmd = "getAlarmResultList",
                DevIds = string.Join(",", VehicleTreeVm.SelectedNodes.Select(d => $"'{d.NodeId}'").ToList()),
                MainType = 0,
                SubType = 0,
                AlarmLevel = AlarmLevel,
                StartDate = $"{BeginTime.Year}-{BeginTime.Month.ToString().PadLeft(2, '0')}-{BeginTime.Day.ToString().PadLeft(2, '0')} {BeginTime.Hour.ToString().PadLeft(2, '0')}:{BeginTime.Minute.ToString().PadLeft(2, '0')}:{BeginTime.Second.ToString().PadLeft(2, '0')}",
                EndDate = $"{EndTime.Year}-{EndTime.Month.ToString().PadLeft(2, '0')}-{EndTime.Day.ToString().PadLeft(2, '0')} {EndTime.Hour.ToString().PadLeft(2, '0')}:{EndTime.Minute.ToString().PadLeft(2, '0')}:{EndTime.Second.ToString().PadLeft(2, '0')}",
                HandleStatus = handleStatus,
                PageIndex = pageIndex,
                PageCount = pageCount
            };
            _jt808NetService.WebSocketRequest<GetAlarmResultListRequest>(request, jsonData =>
            {
                _searchTimer.Stop();
                var result = JsonHelper.DeserializeJsonToObject<GetAlarmResultListResultModel>(jsonData);
                // A null result or a nonzero ErrorCode counts as failure.
                if (result != null && result.ErrorCode == 0)
                {
                    TotalCount = result.TotalCount;
                    if (TotalCount == 0)
                    {
                        // The assignment is made directly here, and assigning 0 triggers no
                        // further query.
                        CurrentPageIndex = 0;
                        ShowTip(ResourceHelper.FindKey("NoDataFoundInThisInterval"));
                    }
                    else
                    {
                        result.Datas?.ForEach(d =>
                        {
                            var device = DeviceManager.Instance.GetDevice(d.DevId);
                            // Rows whose device is not known locally are skipped before
                            // conversion.
                            if (device == null) return;
                            var record = PeripheralAlarmHelper.ConvertJsonCommonToModel(d, device);
                            if (record != null)
                            {
                                // Only keyword alarms (code 204) get their type code replaced with
                                // the library's display name.
                                if (d.MainType == 204)
                                    record.AlarmType = KeywordLibManager.Instance.GetAlarmName(d.AlarmType);
                                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                {
                                    PeripheralAlarmDataSource.Add(record);
                                    AddToCache(record);
                                    AddInstantAddrRequest(record);
                                });
                            }
                        });
                    }
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
                _isOnSearching = false;
                StopQuery();
            }, () =>
            {
                _searchTimer.Stop();
                StopQuery();
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            }, 60000);
        }

        /// <summary>
        /// Sends setAlarmResult for one or more alarms and applies the outcome to the local rows.
        /// The shown callers pass 2 to confirm and 3 to mark a false alarm, matching the
        /// AlarmProcessType labels. The callbacks let callers react. showTip false suppresses every
        /// tip, and a null response runs failedCallback with no tip.
        /// </summary>
        private void HandleAlarm(List<PeripheralAlarmModel> alarms, int handleStatus, string handleContent, Action successCallback = null, Action failedCallback = null,
            bool showTip = true)
        {
            var request = new SetAlarmResultRequest
            {
                Cmd = "setAlarmResult",
                ProcessIds = string.Join(",", alarms.Select(alarm => alarm.ProcessId).ToList()),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString()),
                HandleStatus = handleStatus,
                HandleContent = handleContent
            };
            _jt808NetService.WebSocketRequest<SetAlarmResultRequest>(request, jsonData =>
            {
                var result = JsonHelper.DeserializeJsonToObject<ResponseBaseModel>(jsonData);
                if (result == null) { failedCallback?.Invoke(); return; }
                if (result.ErrorCode == 0)
                {
                    successCallback?.Invoke();
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        alarms.ForEach(alarm =>
                        {
                            // In the general list with the not-yet-handled filter ("1") active, a
                            // handled alarm no longer matches the filter, so it is removed from
                            // the grid and the cache and the count drops by one. In every other
                            // case the row stays and shows the new status and the current user as
                            // handler.
                            if (MainType == 0 && ShowAlarmProcessType)
                            {
                                if (SelectAlarmProcessStatus == 1.ToString())
                                {
                                    if (_dataCache.ContainsKey(alarm.ProcessId.ToString()))
                                    {
                                        PeripheralAlarmDataSource.Remove(alarm);
                                        _dataCache.Remove(alarm.ProcessId.ToString());
                                        TotalCount -= 1;
                                    }
                                }
                                else
                                {
                                    alarm.HandleStatus = handleStatus;
                                    alarm.HandlePerson = UserHelper.Instance.CurrentUser.UserName;
                                    alarm.HandleWay = handleContent;
                                }
                            }
                            else
                            {
                                alarm.HandleStatus = handleStatus;
                                alarm.HandlePerson = UserHelper.Instance.CurrentUser.UserName;
                                alarm.HandleWay = handleContent;
                            }
                        });

                    });
                    if (showTip)
                        ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                }
                else
                {
                    failedCallback?.Invoke();
                    // Error code 602 gets its own "already handled" message; every other nonzero
                    // code gets the generic failure tip.
                    var tipMsg = result.ErrorCode == 602 ? ResourceHelper.FindKey("AlarmAlreadyHandled") : ResourceHelper.FindKey("OperateFail");
                    if (showTip)
                        ShowTip(tipMsg);
                }
            }, () =>
            {
                failedCallback?.Invoke();
                if (showTip)
                    ShowTip(ResourceHelper.FindKey("OperateFail"));
            }, 30000);
        }

        /// <summary>
        /// Sends recordAlarmProcessOperation for one alarm. The result only matters for logging: a
        /// null response or error code 1 is logged, while other nonzero codes pass silently.
        /// </summary>
        private void RecordAlarmProcess(uint processId, int processType)
        {
            var request = new RecordAlarmProcessRequest()
            {
                Cmd = "recordAlarmProcessOperation",
                ProcessId = processId,
                ProcessType = processType
            };
            _jt808NetService.WebSocketRequest<RecordAlarmProcessRequest>(request, jsonData =>
            {
                var result = JsonHelper.DeserializeJsonToObject<ResponseBaseModel>(jsonData);
                if (result == null || result.ErrorCode == 1)
                {
                    CommonHelper.LogDebug($"record alarm process operation failed,processId({processId}),process type({processType})");
                }
            }, () =>
            {
                CommonHelper.LogDebug($"record alarm process operation failed,processId({processId}),process type({processType})");
            }, 30000);
        }

        /// <summary>
        /// Removes main categories the user is not allowed to see from SearchTypeDataSource. Some
        /// checks use numbered rights together with a key, others only an XML permission key. Each
        /// removal looks the entry up first, so calling this on every load is harmless, but an
        /// entry once removed is never added back.
        /// </summary>
        private void CheckUserPermission()
        {
            if (!UserPrivilegeManager.Instance.HasPermission("701", "analyse.adas"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 100.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasPermission("702", "analyse.dsm"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 101.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasPermission("706", "analyse.io"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 201.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasPermission("703", "analyse.face"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 200.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasPermission("705", "analyse.bsd"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 103.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.gnss"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 113.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasPermission("707", "analyse.fiercelyDrive"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 112.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.monitor"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 104.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.jt808"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 1.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.driverIdentity"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 56.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.vehicleStatus"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 57.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.drivingStatus"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 64.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.vehicleFailure"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 65.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.epidemicControl"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 203.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.weightLimit"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 114.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.heightLimit"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 115.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            if (!UserPrivilegeManager.Instance.HasXmlPermission("analyse.keyword"))
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 204.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            // Code 234 is removed outside the Bolide build, matching the conditional add in
            // InitDataSource.
            if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) != CustomFunctionType.Bolide.ToString())
            {
                var item = SearchTypeDataSource.FirstOrDefault(t => t.Value == 234.ToString());
                if (item != null)
                {
                    SearchTypeDataSource.Remove(item);
                }
            }

            // With per-alarm detail rights enabled, each detail flag follows its right number.
            // Without them, every category's detail window is allowed.
            if (UserPrivilegeManager.Instance.SupportAlarmDetail)
            {
                ShowAdasDetail = UserPrivilegeManager.Instance.HasPermission("5401");
                ShowDsmDetail = UserPrivilegeManager.Instance.HasPermission("5501");
                ShowBsdDetail = UserPrivilegeManager.Instance.HasPermission("8501");
                ShowIoDetail = UserPrivilegeManager.Instance.HasPermission("8801");
                ShowFaceDetail = UserPrivilegeManager.Instance.HasPermission("4801");
                ShowFierceDriveDetail = UserPrivilegeManager.Instance.HasPermission("8701");
            }
            else
            {
                ShowAdasDetail = true;
                ShowDsmDetail = true;
                ShowBsdDetail = true;
                ShowFaceDetail = true;
                ShowIoDetail = true;
                ShowFierceDriveDetail = true;
            }

        }

        /// <summary>
        /// Runs from LoadedCommand and from the module-load event. It refreshes permissions and
        /// flags on every call, then loads page 1 once vehicles are loaded and no search is
        /// running.
        /// </summary>
        private void OnLoaded()
        {
            CheckUserPermission();
            // Handling-status features are enabled only when the server version is at or above
            // this threshold.
            if (AppHelper.Instance.GetSvrVersion() >= 8250217)
            {
                ShowAlarmProcessType = true;
            }

            // On first load the range becomes today 00:00:00 to 23:59:59 (start of day plus one
            // day minus one second).
            if (BeginTime == ConstDef.INVALID_GPS_TIME1)
            {
                BeginTime = DateTime.Now.Date;
                EndTime = BeginTime.Date.AddDays(1).AddSeconds(-1);
            }
            if (!_hasLoadedVehicles)
            {
                return;
            }
            if (_isOnSearching)
            {
                return;
            }
            // The flag and the watchdog are set before the page is requested, so the query's
            // callbacks and the timeout handler can clear them.
            _isOnSearching = true;
            _searchTimer.Start();
            // Both branches end in a page-1 query: assigning CurrentPageIndex calls ChangePageTo,
            // and when the page is already 1 the query method is called directly.
            if (CurrentPageIndex == 0)
            {
                CurrentPageIndex = 1;
            }
            else
            {
                if (MainType == 0)
                {
                    if (CurrentPageIndex != 1)
                    {
                        CurrentPageIndex = 1;
                    }
                    else
                    {
                        LoadAlarm(1, RecordPerPage);
                    }
                }
                else
                {
                    if (CurrentPageIndex != 1)
                    {
                        CurrentPageIndex = 1;
                    }
                    else
                    {
                        SearchAlarm(1, RecordPerPage);
                    }
                }

            }
        }

        /// <summary>
        /// Search button handler. It is ignored while a search is running. Otherwise it starts the
        /// watchdog and assigns page 1, and the setter's ChangePageTo picks LoadAlarm or
        /// SearchAlarm from MainType.
        /// </summary>
        private void OnSearchVehicleAlarm()
        {
            if (_isOnSearching)
            {
                return;
            }
            if (MainType == 0)
            {
                _isOnSearching = true;
                _searchTimer.Start();
                CurrentPageIndex = 1;
            }
            else
            {
                _isOnSearching = true;
                _searchTimer.Start();
                CurrentPageIndex = 1;
            }
        }

        /// <summary>
        /// Opens the detail window for a row. Each category's detail flag can block it, and face
        /// recognition (200) and driver identity (56) share ShowFaceDetail.
        /// </summary>
        private void OnAnalyseSelectedAlarm(PeripheralAlarmModel alarm)
        {
            if (alarm == null)
            {
                return;
            }
            if (alarm.MainType == 100 && !ShowAdasDetail)
            {
                return;
            }
            if (alarm.MainType == 101 && !ShowDsmDetail)
            {
                return;
            }
            if (alarm.MainType == 103 && !ShowBsdDetail)
            {
                return;
            }
            if (alarm.MainType == 200 || alarm.MainType == 56)
            {
                if (!ShowFaceDetail)
                {
                    return;
                }
            }
            if (alarm.MainType == 201 && !ShowIoDetail)
            {
                return;
            }
            if (alarm.MainType == 112 && !ShowFierceDriveDetail)
            {
                return;
            }
            // The screen's MainType decides the path. In the general list, row details must first
            // be fetched from the server; category rows already carry them and are published
            // directly.
            if (MainType == 0)
            {
                DoAnalyseCommon(alarm);
            }
            else
            {
                // Level 2 alarms are expected to have an uploaded attachment. Without an http URL
                // the user is told it is still uploading, but the window still opens.
                if (alarm.Level == 2)
                {
                    if (string.IsNullOrEmpty(alarm?.AttachmentUrl) || !alarm.AttachmentUrl.ToLower().Contains("http"))
                    {
                        ShowTip(ResourceHelper.FindKey("UploadingAttachment"));
                    }
                }
                _eventAggregator.GetEvent<ShowAlarmAnalyseWindowEvent>().Publish(alarm);
            }
        }

        /// <summary>
        /// Fetches getAlarmDetailInfo for a general-list row and copies the extra info and
        /// attachment URL onto the row before publishing it to the analyse window. A nonzero status
        /// or a timeout only shows the failure tip.
        /// </summary>
        private void DoAnalyseCommon(PeripheralAlarmModel alarm)
        {
            var request = new GetAlarmDetailInfoRequest()
            {
                Cmd = "getAlarmDetailInfo",
                ProcessId = alarm.ProcessId,
                MainType = alarm.MainType
            };
            _jt808NetService.WebSocketRequest<GetAlarmDetailInfoRequest>(request, jsonData =>
            {
                var jsonObj = JsonConvert.DeserializeObject<JObject>(jsonData);
                if (jsonObj.GetToken<Int32>("$.status") == 0)
                {
                    var attachmentUrl = jsonObj.GetToken<string>("$.data.url");
                    var extraInfo = jsonObj.GetToken<string>("$.data.extInfo");
                    alarm.ExtraInfo = extraInfo;
                    if (alarm.Level == 2)
                    {
                        // This check is case-sensitive and requires the URL to start with "http",
                        // while OnAnalyseSelectedAlarm lowercases the URL and accepts "http"
                        // anywhere in it.
                        if (string.IsNullOrEmpty(attachmentUrl) || !attachmentUrl.StartsWith("http"))
                        {
                            ShowTip(ResourceHelper.FindKey("UploadingAttachment"));
                        }
                    }
                    alarm.AttachmentUrl = attachmentUrl;
                    // Epidemic-control alarms (203) with source type 2 or 4, and keyword alarms
                    // (204), have their extra info parsed into the row before display.
                    if (alarm.MainType == 203)
                    {
                        if (alarm.SrcAlarmType == 2 || alarm.SrcAlarmType == 4)
                        {
                            PeripheralAlarmHelper.GetActiveSafeExtraInfo(alarm, extraInfo);
                        }
                    }

                    if (alarm.MainType == 204)
                    {
                        PeripheralAlarmHelper.GetKeywordExtraInfo(alarm, extraInfo);
                    }

                    _eventAggregator.GetEvent<ShowAlarmAnalyseWindowEvent>().Publish(alarm);
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("EvidenceQueryRecordsDetailFailed"));
                }
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("EvidenceQueryRecordsDetailFailed"));
            }, 30000);
        }

        /// <summary>
        /// Asks for confirmation, then sends handle status 2 with empty content for this one alarm.
        /// </summary>
        private void OnHandle(PeripheralAlarmModel alarm)
        {
            if (alarm == null)
            {
                return;
            }
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("Jt1076OperateTitle"),
                    Message = ResourceHelper.FindKey("EvidenceQueryConfirmAlarmTip"),
                    ConfirmCommand = new DelegateCommand(() =>
                     {
                         HandleAlarm(new List<PeripheralAlarmModel> { alarm }, 2, string.Empty);
                     })
                },
                WindowType = PopupWindowType.Message,
            });
        }

        private void OnBatchHandle()
        {
            // Only rows that are both checked and still not handled (status 1) are included;
            // checked rows already handled are silently left out. The list is taken before the
            // popup, so later changes to the selection do not affect it.
            var selectRecords = PeripheralAlarmDataSource.Where(alarm => alarm.HandleStatus == 1 && alarm.IsChecked).ToList();
            if (!selectRecords.Any())
            {
                ShowTip(ResourceHelper.FindKey("EvidenceQueryNoRecordsSelectedTip"));
                return;
            }
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("Jt1076OperateTitle"),
                    Message = ResourceHelper.FindKey("EvidenceQueryConfirmAlarmsTip"),
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        HandleAlarm(selectRecords, 2, string.Empty);
                    })
                },
                WindowType = PopupWindowType.Message,
            });
        }

        /// <summary>
        /// Asks for confirmation, then marks this one alarm as a false alarm (status 3) with the
        /// content "not alarm".
        /// </summary>
        private void OnDeleteAlarm(PeripheralAlarmModel alarm)
        {
            if (alarm == null)
            {
                return;
            }
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("EvidenceQueryConfirmFalseAlarmToolTip"),
                    Message = ResourceHelper.FindKey("EvidenceQueryConfirmFalseAlarmTip"),
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        HandleAlarm(new List<PeripheralAlarmModel> { alarm }, 3, "not alarm");
                    })
                },
                WindowType = PopupWindowType.Message,
            });
        }

        /// <summary>
        /// Queues an address lookup for one row on demand. Unlike AddInstantAddrRequest, it ignores
        /// the map-API limit right and the client-resolution setting and always goes through
        /// PositionManager with corrected coordinates.
        /// </summary>
        private void OnResolveAddress(PeripheralAlarmModel alarm)
        {
            if (alarm == null)
            {
                return;
            }
            if (CommonHelper.IsValidPosition(alarm.Lng, alarm.Lat))
            {
                var latFixed = alarm.Lat;
                var lngFixed = alarm.Lng;
                double lng = 0, lat = 0;
                CommonHelper.GeoDecodeFixGps((double)lngFixed, (double)latFixed, ref lng, ref lat);
                lngFixed = lng;
                latFixed = lat;

                PositionManager.Instance.AddInstantRequest(new PositionParam
                {
                    DevId = alarm.DevId,
                    Id = alarm.ProcessId,
                    Latitude = latFixed.ToString(CultureInfo.InvariantCulture),
                    Longitude = lngFixed.ToString(CultureInfo.InvariantCulture)
                }, alarm);
            }
        }


        /// <summary>
        /// Same selection rule as OnBatchHandle, but sends status 3 with empty content.
        /// </summary>
        private void OnBatchDelete()
        {
            var selectRecords = PeripheralAlarmDataSource.Where(alarm => alarm.HandleStatus == 1 && alarm.IsChecked).ToList();
            if (!selectRecords.Any())
            {
                ShowTip(ResourceHelper.FindKey("EvidenceQueryNoRecordsSelectedTip"));
                return;
            }
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("EvidenceQueryConfirmFalseAlarmToolTip"),
                    Message = ResourceHelper.FindKey("EvidenceQueryConfirmFalseAlarmsTip"),
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        HandleAlarm(selectRecords, 3, string.Empty);
                    })
                },
                WindowType = PopupWindowType.Message,
            });
        }

        /// <summary>
        /// Checks only rows whose IsEnable is true; the ToList snapshot lets the loop run over a
        /// copy of the bound collection.
        /// </summary>
        private void OnSelectAll()
        {
            var datas = PeripheralAlarmDataSource;
            datas?.ToList().ForEach(alarm =>
            {
                if (alarm.IsEnable)
                {
                    alarm.IsChecked = true;
                }
            });
        }

        /// <summary>
        /// Unchecks only enabled rows, so disabled rows keep whatever state they had.
        /// </summary>
        private void OnUnselectAll()
        {
            var datas = PeripheralAlarmDataSource;
            datas?.ToList().ForEach(alarm =>
            {
                if (alarm.IsEnable)
                {
                    alarm.IsChecked = false;
                }
            });
        }

        /// <summary>
        /// Exports every row of the current query, not only the loaded page, through
        /// AlarmDataExportHelper. It reuses the screen's filters and TotalCount and publishes the
        /// filled DataTable for saving.
        /// </summary>
        private async void OnExport()
        {
            if (TotalCount == 0)
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            IsExporting = true;
            ExportProgress = 0;

            // Device IDs are built exactly as in SearchAlarm, so the export covers the same
            // vehicles.
            var devIds = _useDigitalDevId
                ? string.Join(",", VehicleTreeVm.SelectedNodes.Select(d => d.NodeId).ToList())
                : string.Join(",", VehicleTreeVm.SelectedNodes.Select(d => $"'{d.NodeId}'").ToList());

            // The table name doubles as the file name: it combines begin and end time, category,
            // subtype and the current time to the millisecond, so two exports do not get the same
            // name.
            var dt = new DataTable($"{BeginTime:yyyyMMddHHmmss}~{EndTime:yyyyMMddHHmmss}_{MainType}_{AlarmType}_{DateTime.Now:yyyyMMddHHmmssfff}");
            // Larger results are fetched in bigger pages: a TotalCount of 12000 uses pages of 500
            // rows, while a TotalCount of 8000 uses pages of 200.
            var pageSize = TotalCount > 10000 ? 500 : 200;

            // The progress callback may run off the UI thread, so it updates ExportProgress
            // through the dispatcher.
            var success = await AlarmDataExportHelper.ExportPagedData(
                devIds, BeginTime, EndTime, MainType, AlarmType, AlarmLevel,
                TotalCount, pageSize, dt,
                p => DispatcherHelper.Run(() => ExportProgress = p), SelectAlarmProcessStatus);

            // On success progress is forced to 1 before the data is published; in either outcome
            // IsExporting is cleared, which re-enables ExportCommand.
            if (success)
            {
                ExportProgress = 1;
                _eventAggregator.GetEvent<ExportDataEvent>().Publish(new ExportModel
                {
                    FileName = dt.TableName,
                    Data = dt
                });
                IsExporting = false;
            }
            else
            {
                IsExporting = false;
                ShowTip(ResourceHelper.FindKey("ExportFailed"));
            }
        }
    }

}
