/*
 * Asks a native download library for devices that went offline abnormally between a start and end
 * time at least a threshold number of times, and shows the rows in a dialog grid. A search,
 * started by OnLoaded or SearchCommand, clears both row lists and runs LoadVehicles on a worker
 * thread. LoadVehicles opens a download handle, registers OnDownGpsJsonCb, sends a JSON request
 * and starts the download. The callback turns each data chunk into rows and appends them on the UI
 * thread. Completion, failure or a failed start goes through ReleaseDownGpsJsonInfo, which closes
 * the handle and clears _isLoading and IsBusy; row commands publish device events and export
 * publishes a DataTable of the rows.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.PubStubEvents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

using NewClientWpf.Apis;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Util;
using NewClientWpf.Service;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    public class StatisticAbnormalOfflineViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// App服务
        /// </summary>
        private IAppSettingService _appSettingService;
        /// <summary>
        /// 事件聚合器
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// 导出文本
        /// </summary>
        private string _exportDesc;
        /// <summary>
        /// 是否正在加载
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// 查询车辆集合
        /// </summary>
        private readonly List<StatisticsAbnormalOfflineModel> _alarmVehicles = new List<StatisticsAbnormalOfflineModel>();

        /// <summary>
        /// 查询标识
        /// </summary>
        private string _identity;

        /// <summary>
        /// gps回调
        /// </summary>
        private int _jsonDownGpsHandle;
        /// <summary>
        /// Held in a field so the delegate passed to native code stays referenced as long as
        /// this view model is. A local delegate could be garbage collected while still
        /// registered.
        /// </summary>
        private NetApi.FUNDownJsonCB _gpsFunDownJsonCb;

        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime _startTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime _endTime;
        /// <summary>
        /// 阈值
        /// </summary>
        private int _threshold;

        /// <summary>
        /// 构造函数
        /// </summary>
        public StatisticAbnormalOfflineViewModel(string identity = "")
        {
            AlarmDataSource = new ObservableCollection<StatisticsAbnormalOfflineModel>();
            // The label is the localized export text with the row count in brackets, so it reads
            // with (0) until rows arrive and is rebuilt after every appended chunk.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({AlarmDataSource.Count})";

            // Each instance keeps its own delegate, so results reach the view model that asked.
            _gpsFunDownJsonCb = OnDownGpsJsonCb;

            // The default window runs from 30 minutes before now to the last second of today. At
            // 10:15 the start is 09:45 and the end is 23:59:59 of the same day, because midnight
            // plus one day minus one second lands on 23:59:59.
            StartTime = DateTime.Now.AddMinutes(-30);
            EndTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // Sent as the third item of the download request, next to the two formatted times.
            Threshold = 3;

            InitCommand();
            InitIoc();

            // Stored after the commands are built; it is read only when a select or double-click
            // event is published, so the order does not matter. The default is an empty string.
            _identity = identity;
        }

        /// <summary>
        /// 导出文本
        /// </summary>
        public string ExportDesc
        {
            get => _exportDesc;
            set => Set(() => ExportDesc, ref _exportDesc, value);
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime
        {
            get => _startTime;
            set => Set(() => StartTime, ref _startTime, value);
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime
        {
            get => _endTime;
            set => Set(() => EndTime, ref _endTime, value);
        }

        /// <summary>
        /// 报警数量
        /// </summary>
        public int Threshold
        {
            get => _threshold;
            set => Set(() => Threshold, ref _threshold, value);
        }

        /// <summary>
        /// 报警数据源
        /// </summary>
        public ObservableCollection<StatisticsAbnormalOfflineModel> AlarmDataSource { get; set; }



        /// <summary>
        /// 导出命令
        /// </summary>
        public ICommand ExportCommand { get; private set; }
        /// <summary>
        /// 选中命令
        /// </summary>
        public ICommand SelectCommand { get; private set; }
        /// <summary>
        /// 双击命令
        /// </summary>
        public ICommand MouseDoubleClickCommand { get; private set; }
        /// <summary>
        /// 滚动命令
        /// </summary>
        public ICommand ScrollChangedCommand { get; private set; }
        /// <summary>
        /// 查询命令
        /// </summary>
        public ICommand SearchCommand { get; private set; }


        /// <summary>
        /// IOC控制
        /// </summary>
        private void InitIoc()
        {
            // Both services come from the global service locator; the command handlers use
            // _eventAggregator and would fail if it were not resolved before a command runs.
            _appSettingService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IAppSettingService>();
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
        }
        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // Export takes no parameter and works on whatever rows AlarmDataSource holds at that
            // moment.
            ExportCommand = new DelegateCommand(OnExport);
            // Select and double-click take StatisticsAlarmModel, the base of the
            // StatisticsAbnormalOfflineModel rows.
            SelectCommand = new DelegateCommand<StatisticsAlarmModel>(OnSelect);
            MouseDoubleClickCommand = new DelegateCommand<StatisticsAlarmModel>(OnCheckDevice);
            // The handler only receives the event arguments, so the view has to pass them as the
            // command parameter.
            ScrollChangedCommand = new DelegateCommand<ScrollChangedEventArgs>(OnScrollChanged);
            SearchCommand = new DelegateCommand(OnSearch);
        }
        /// <summary>
        /// 查询命令
        /// </summary>
        private void OnSearch()
        {
            // Ignores a repeated search while one is running. The flag is cleared in
            // ReleaseDownGpsJsonInfo, after the download ends or fails, or when opening fails.
            if (_isLoading)
            {
                return;
            }
            // Both flags are set on the calling thread before the worker starts, so a second click
            // in between is already turned away.
            _isLoading = true;
            IsBusy = true;
            // Clearing here, on the UI thread, keeps every collection change on one thread; the
            // worker only reads StartTime, EndTime and Threshold.
            _alarmVehicles.Clear();
            AlarmDataSource.Clear();
            // The native open and start calls run off the UI thread so the dialog stays responsive
            // while they block.
            System.Threading.Tasks.Task.Run(() =>
            {
                LoadVehicles();
            });
        }
        /// <summary>
        /// 滚动命令
        /// </summary>
        private void OnScrollChanged(ScrollChangedEventArgs e)
        {
            // Only scroll events raised by a ScrollViewer go on to the offset check.
            var viewer = e.OriginalSource as ScrollViewer;
            if (viewer == null)
            {
                return;
            }

            if (Math.Abs(e.VerticalOffset) > .001)
            {
                var distance = Math.Abs(e.VerticalOffset - viewer.ScrollableHeight);
            }
        }

        /// <summary>
        /// 双击命令
        /// </summary>
        private void OnCheckDevice(StatisticsAlarmModel model)
        {
            // A null row, such as a double-click outside any item, publishes nothing.
            if (model == null)
            {
                return;
            }
            var checkVehicleInfo = new CheckedSearchVehicleModel();
            checkVehicleInfo.Identity = _identity;
            checkVehicleInfo.DevId = model.DevId;
            checkVehicleInfo.DevName = model.DevName;
            // Subscribers get the device id and name together with the identity passed to the
            // constructor.
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Publish(checkVehicleInfo);
        }
        /// <summary>
        /// 选中命令
        /// </summary>
        private void OnSelect(StatisticsAlarmModel model)
        {
            if (model == null)
            {
                return;
            }
            var searchVehicleInfo = new SearchVehicleResultModel();
            searchVehicleInfo.Identity = _identity;
            searchVehicleInfo.DevId = model.DevId;
            searchVehicleInfo.DevName = model.DevName;
            // Mirrors OnCheckDevice, but builds a SearchVehicleResultModel and publishes
            // SelectSearchVehicleEvent.
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(searchVehicleInfo);
        }

        /// <summary>
        /// 导出命令
        /// </summary>
        private void OnExport()
        {
            // With no rows a tip is shown through ShowTip and no export event is published.
            if (!AlarmDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            // The table name doubles as the start of the export file name below.
            var dataTable = new DataTable(ResourceHelper.FindKey("StatisticsAbnormalOfflineHeader"));
            dataTable.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("StatisticsIndexColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsDevNameColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsCompanyColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsGroupColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsOfflineTimesColHeader"))
            });

            // Column positions 0 to 4 must match the order of the headers added above.
            for (int i = 0; i < AlarmDataSource.Count; i++)
            {
                var dataRow = dataTable.NewRow();
                dataRow[0] = AlarmDataSource[i].Index;
                dataRow[1] = AlarmDataSource[i].DevName;
                dataRow[2] = AlarmDataSource[i].Company;
                dataRow[3] = AlarmDataSource[i].GroupName;
                dataRow[4] = AlarmDataSource[i].OfflineTimes;
                dataTable.Rows.Add(dataRow);
            }

            // The file name is the table name, an underscore and the current local time as year,
            // month, day, hours, minutes and seconds with no separators.
            var exportModel = new ExportModel
            {
                FileName = $"{dataTable.TableName}_{DateTime.Now:yyyyMMddHHmmss}",
                Data = dataTable
            };
            // Writing the file is left to whoever subscribes to ExportDataEvent.
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
        }

        /// <summary>
        /// 提示消息
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel
                {
                    Message = message
                });
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        public override void OnLoaded()
        {
            // Each time the dialog loads it runs a search with the current time range and
            // threshold.
            OnSearch();
        }



        private void LoadVehicles()
        {
            #region 处理GPS下载条件

            // A new download is opened only when no handle is held; ReleaseDownGpsJsonInfo sets
            // the handle back to 0, which allows the next search to open one.
            if (_jsonDownGpsHandle == 0)
            {
                var ret = NetApi.NETCLIENT_JsonOpenDown(ref _jsonDownGpsHandle, (int)NetApi.NETCLIENT_DeviceDownType.NETCLIENT_DOWN_TYPE_ABNORMAL_OFFLINE, 98, 99);
                if (ret == 0)
                {
                    // The callback is the delegate kept in _gpsFunDownJsonCb, so native code calls
                    // into a delegate that lives as long as this view model.
                    NetApi.NETCLIENT_JsonRegDownExCB(_jsonDownGpsHandle, this.GetHandle(), _gpsFunDownJsonCb);
                    // Newtonsoft writes a Tuple as an object with Item1, Item2 and Item3, so the
                    // request is the start time, end time and threshold, with both times formatted
                    // to the second.
                    var json = JsonConvert.SerializeObject(new Tuple<string, string, int>(StartTime.ToString("yyyy-MM-dd HH:mm:ss"), EndTime.ToString("yyyy-MM-dd HH:mm:ss"), Threshold));
                    NetApi.NETCLIENT_JsonSetDownReq(_jsonDownGpsHandle, json, json.Length);
                    var devHandle = NetApi.NETCLIENT_JsonStartDown(_jsonDownGpsHandle);
                    // A nonzero result from the start call releases the handle at once and ends
                    // the search; with zero, rows and completion arrive through OnDownGpsJsonCb.
                    if (devHandle != 0)
                    {
                        ReleaseDownGpsJsonInfo();
                    }
                }
                else
                {
                    // Opening failed, so no callback will come; both flags are cleared here, with
                    // IsBusy set on the UI thread.
                    _isLoading = false;
                    DispatcherHelper.CheckBeginInvokeOnUI(() => IsBusy = false);
                }
            }

            #endregion
        }

        /// <summary>
        /// Called by the download library for each download event: data chunks, then completion or
        /// failure. DATA appends rows and pushes them to the UI, while OVER and FAILED only release
        /// the handle. IsBusy is cleared when a data chunk arrives or the handle is released.
        /// </summary>
        private void OnDownGpsJsonCb(int nType, IntPtr pData, int nDataLen, IntPtr pUsr)
        {
            if (nType == (int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_DATA)
            {
                // 数据接收
                if (nDataLen == 0)
                {
                    // An empty data chunk changes nothing, and IsBusy stays as it was.
                    return;
                }

                var bytes = pData.GetBytes(nDataLen);
                // The bytes are decoded as UTF-8 JSON; a null result skips the chunk.
                var result = JsonConvert.DeserializeObject<JObject>(System.Text.Encoding.UTF8.GetString(bytes));
                if (result == null)
                {
                    return;
                }

                // Rows come from the data array; when it is missing, data is null, the loop is
                // skipped and an empty chunk is still posted, which clears IsBusy.
                var data = result.GetToken<JArray>("$.data");
                var j = 1;
                var chunk = new List<StatisticsAbnormalOfflineModel>();
                // Index counts from 1 within each callback and only rises for devices that
                // DeviceManager knows, so unknown device ids leave no gap.
                data?.ToList().ForEach(t =>
                {
                    var id = t.GetToken<string>("$.DevIDNO");
                    var device = DeviceManager.Instance.GetDevice(id);
                    if (device == null)
                    {
                        return;
                    }
                    // Company falls back to the group name when the device has no vehicle company,
                    // so both columns can show the same group.
                    var count = t.GetToken<int>("$.Count");
                    var alarm = new StatisticsAbnormalOfflineModel
                    {
                        Index = j++,
                        DevId = id,
                        DevName = device?.DevName,
                        Company = string.IsNullOrEmpty(device.VehicleCompany) ? DeviceManager.Instance.GetGroup(device.nGroup)?.Name : device.VehicleCompany,
                        GroupName = DeviceManager.Instance.GetGroup(device.nGroup)?.Name,
                        OfflineTimes = count
                    };
                    // This runs on the download callback thread, so rows are collected per chunk
                    // and _alarmVehicles is only touched on the UI thread.
                    chunk.Add(alarm);
                });

                // Posted to the UI thread because ObservableCollection changes raise binding
                // updates that WPF handles on the dispatcher thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // Only the rows of this chunk are added, so earlier chunks are not repeated.
                    _alarmVehicles.AddRange(chunk);
                    // AddRange here is an extension on ObservableCollection, adding the chunk's
                    // rows after those already shown.
                    AlarmDataSource.AddRange(chunk);
                    IsBusy = false;
                    ExportDesc = $"{ResourceHelper.FindKey("Export")}({AlarmDataSource.Count})";
                });

            }
            else if (nType == (int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_OVER)
            {
                // 下载完成
                ReleaseDownGpsJsonInfo();
            }
            else if (nType == (int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_FAILED)
            {
                // A failed download is handled the same as a finished one: the handle is released
                // and the search can be run again.
                ReleaseDownGpsJsonInfo();
            }
        }

        private void ReleaseDownGpsJsonInfo()
        {
            // Release runs on a worker task, so the native stop and close calls never block the
            // callback thread or the UI.
            System.Threading.Tasks.Task.Run(() =>
            {
                if (_jsonDownGpsHandle != 0)
                {
                    // Passing null unregisters the callback before stopping, so no further events
                    // reach this view model for this handle.
                    NetApi.NETCLIENT_JsonRegDownCB(_jsonDownGpsHandle, this.GetHandle(), null);
                    NetApi.NETCLIENT_JsonStopDown(_jsonDownGpsHandle);
                    NetApi.NETCLIENT_JsonCloseDown(_jsonDownGpsHandle);
                    // Zeroing the handle lets the next LoadVehicles open a fresh download.
                    _jsonDownGpsHandle = 0;
                }
                // Cleared even when no handle was held, so a search can always be started again
                // after release.
                _isLoading = false;
                DispatcherHelper.CheckBeginInvokeOnUI(() => IsBusy = false);
            });
        }
    }
}
