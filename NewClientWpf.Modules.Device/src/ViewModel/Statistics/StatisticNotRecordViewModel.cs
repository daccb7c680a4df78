/*
 * Builds a per-view list of vehicles flagged as not recording, limited to the device IDs passed
 * in, and lets the user narrow it by disk type and export it. OnLoaded runs LoadNotRecordVehicles
 * on a worker thread to fill the private cache _noRecordingVehicles from DeviceManager snapshots.
 * OnFilter then copies that cache into the bound NotRecordDataSource according to DiskType.
 * Changing DiskType refilters the cache without reloading, and OnExport builds a DataTable from
 * whatever is currently shown. Row selection, double-click and export go out as Prism events
 * through the shared event aggregator, tagged with the identity given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    /// <summary>
    /// 统计信息未录像视图模型
    /// </summary>
    /// <version>1.0.0.60_T61  添加车辆告警统计</version>
    public class StatisticNotRecordViewModel : ObservableBase
    {
        /// <summary>
        /// Device IDs this view is limited to; the list reference passed to the constructor is
        /// kept, so LoadNotRecordVehicles sees whatever the list holds when loading runs.
        /// </summary>
        readonly List<string> _devIds;
        readonly IEventAggregator _eventAggregator;
        private readonly AppGlobalData _appGlobalData;
        bool _isLoading;
        /// <summary>
        /// Copied into every select and double-click event as its Identity.
        /// </summary>
        string _identity;
        bool _showMainStream;
        bool _showMirrorStream;
        string _exportDesc;
        bool _isBusy;
        /// <summary>
        /// Disk filter held as 0, 1 or 3, as offered by DiskTypeDataSource; 1 keeps only
        /// main-stream rows, 3 only mirror rows, and any other value keeps all rows.
        /// </summary>
        int _diskType;
        /// <summary>
        /// Unfiltered cache of every not-recording vehicle found by the last load; only OnLoaded
        /// clears it, and OnFilter copies from it into NotRecordDataSource whenever the disk type
        /// is set.
        /// </summary>
        readonly List<StatisticsNoRecordingModel> _noRecordingVehicles = new List<StatisticsNoRecordingModel>();
        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticNotRecordViewModel" /> class.
        /// </summary>
        /// <param name="devIds">设备ID列表</param>
        /// <param name="identity">标识</param>
        public StatisticNotRecordViewModel(List<string> devIds, string identity)
        {
            _devIds = devIds;
            // NotRecordDataSource must exist before DiskType is assigned below, because the
            // DiskType setter calls OnFilter, which clears and refills this collection.
            NotRecordDataSource = new ObservableCollection<StatisticsNoRecordingModel>();
            ExportDesc = $@"{ResourceHelper.FindKey("Export")}({NotRecordDataSource.Count})";
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            _identity = identity;
            // Runs the whole setter even at the default value: both stream flags become true and
            // OnFilter runs over the still-empty cache, leaving the list empty.
            DiskType = 0;
            InitCommand();
            InitDataSource();
        }

        /// <summary>
        /// 未录像列表数据源
        /// </summary>
        public ObservableCollection<StatisticsNoRecordingModel> NotRecordDataSource { get; set; }

        /// <summary>
        /// 磁盘类型
        /// </summary>
        public List<KeyValueModel> DiskTypeDataSource { get; private set; }
        /// <summary>
        /// 加载事件命令
        /// </summary>
        public ICommand LoadedCommand { get; private set; }
        /// <summary>
        /// 导出命令
        /// </summary>
        public ICommand ExportCommand { get; private set; }
        /// <summary>
        /// 选中车辆命令
        /// </summary>
        public ICommand SelectCommand { get; private set; }
        /// <summary>
        /// 双击命令
        /// </summary>
        public ICommand MouseDoubleClickCommand { get; private set; }
        /// <summary>
        /// 过滤未录像数据
        /// </summary>
        public ICommand FilterCommand { get; private set; }

        /// <summary>
        /// 是否显示主码流
        /// </summary>
        public bool ShowMainStream
        {
            get { return _showMainStream; }
            set { Set(() => ShowMainStream, ref _showMainStream, value); }
        }

        /// <summary>
        /// 是否显示子码流
        /// </summary>
        public bool ShowMirrorStream
        {
            get { return _showMirrorStream; }
            set { Set(() => ShowMirrorStream, ref _showMirrorStream, value); }
        }
        /// <summary>
        /// 导出描述
        /// </summary>
        public string ExportDesc
        {
            get { return _exportDesc; }
            set { Set(() => ExportDesc, ref _exportDesc, value); }
        }

        /// <summary>
        /// 表示数据是否正准备载入，载入过程中，禁用返回按钮
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        /// <summary>
        /// 磁盘类型
        /// </summary>
        /// <version>1.0.0.64_T64 1039 添加磁盘类型 2016.09.06</version>
        public int DiskType
        {
            get { return _diskType;}
            set
            {
                // The lines after Set run on every assignment, including a repeat of the current
                // value, so each assignment refilters.
                Set(() => DiskType, ref _diskType, value);
                // Example: choosing 3 hides the main stream, shows the mirror stream and, through
                // OnFilter, leaves only rows with a non-empty MirrorRecordState.
                if (value == 1)
                {
                    ShowMainStream = true;
                    ShowMirrorStream = false;
                }
                else if (value == 3)
                {
                    ShowMainStream = false;
                    ShowMirrorStream = true;
                }
                else
                {
                    ShowMainStream = true;
                    ShowMirrorStream = true;
                }
                // Refilters the cached rows only; no device data is reread, so newer states need
                // another load.
                OnFilter();
            }
        }

        /// <summary>
        /// 初始化前台命令
        /// </summary>
        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            ExportCommand = new DelegateCommand(OnExport);
            // Both row handlers take StatisticsAlarmModel, the base of the StatisticsNoRecordingModel
            // rows.
            SelectCommand = new DelegateCommand<StatisticsAlarmModel>(OnSelect);
            // Double-click publishes a check event while selection publishes a select event; both
            // ignore a null row.
            MouseDoubleClickCommand = new DelegateCommand<StatisticsNoRecordingModel>(OnCheckDevice);
            FilterCommand = new DelegateCommand(OnFilter);
        }

        /// <summary>
        /// 初始化数据源
        /// </summary>
        /// <version>1.0.0.64_T64 1039 磁盘类型 2016.09.06</version>
        private void InitDataSource()
        {
            // Values are stored as the strings "0", "1" and "3" and line up with the DiskType
            // branches; the names come from localized resources.
            DiskTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("DiskTypeExt0"),
                    Value = 0.ToString()
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("DiskTypeExt1"),
                    Value = 1.ToString()
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("DiskTypeExt3"),
                    Value = 3.ToString()
                }
            };
        }

        /// <summary>
        /// 加载未录像车辆
        /// </summary>
        private void LoadNotRecordVehicles()
        {
            // Row number; it is incremented only when a vehicle is added, so the cache is numbered
            // 1..n without gaps.
            int index = 1;
            List<DeviceModel> devices=new List<DeviceModel>();
            // Snapshots the matching devices by cloning them, so AlarmInfo written below changes
            // the copies and not the objects held in DeviceManager.Instance.Devices. Offline
            // devices are left out unless Filter lets them through.
            DeviceManager.Instance.Devices.Where(d => _devIds.Contains(d.DevID) && Filter(d)).ToList().ForEach(d =>
            {
                var newDev = new DeviceModel();
                newDev.MemberClone(d);
                devices.Add(newDev);
            });
            devices.ForEach(device =>
            {
                //Tbox设备不是录像
                if (device.IsTboxDev() || device.IsJtDev)
                    return;
                // A device gets no row when it has no status, is not returned by GetDevice, or
                // IsNoRecord finds nothing flagged.
                VehicleStateModel state = DeviceManager.Instance.GetStatus(device.DevID);
                if (state == null)
                {
                    return;
                }
                // The device returned by DeviceManager, not the clone, drives the not-recording
                // check and supplies NoRecordingAlarmFlag.
                DeviceModel dev = DeviceManager.Instance.GetDevice(device.DevID);
                if (dev == null)
                {
                    return;
                }
                if (!IsNoRecord(dev, state))
                {
                    return;
                }
                List<string> recordAlarms = new List<string>();
                string mainRecord;
                // Without a NoRecordingAlarmFlag the main text comes from the raw status words;
                // with one, the flag value is turned into text instead, the same source IsNoRecord
                // uses.
                if(!dev.NoRecordingAlarmFlag.HasValue)
                {
                    mainRecord = VehicleStatusHelper.GetRecordStatus(state.uiStatus, device, false);
                }
                else
                {
                    mainRecord = VehicleStatusHelper.GetNoRecordingStatus(dev.NoRecordingAlarmFlag.Value, dev, false);
                }
                recordAlarms.Add(mainRecord);
                string mirrorRecord = string.Empty;
                string mirrorAlarm = string.Empty;
                // Mirror text is kept only when non-empty, prefixed by a localized label and a
                // colon; otherwise MirrorRecordState stays empty, which is what the DiskType 3
                // filter tests.
                if (state.MirrorRecordStatus != null)
                {
                    mirrorAlarm = VehicleStatusHelper.GetNoRecordingStatus(
                        (uint)state.MirrorRecordStatus, device, true);
                    if (!string.IsNullOrEmpty(mirrorAlarm))
                    {
                        mirrorRecord = ResourceHelper.FindKey("0x10063") + ":" + mirrorAlarm;
                        recordAlarms.Add(mirrorRecord);
                    }
                }
                // Main and mirror texts joined by commas; when the result is empty, the vehicle
                // gets no row.
                string vehicleAlarmStr = recordAlarms.JoinTogether(',');
                if (string.IsNullOrEmpty(vehicleAlarmStr))
                    return;
                // When the GPS time equals the invalid-time marker, the clone keeps its existing
                // AlarmInfo, so the row does not carry the record text in AlarmInfo.
                if (!state.GpsTime.Equals(ConstDef.INVALID_GPS_TIME1))
                {
                    device.AlarmInfo = vehicleAlarmStr;
                }
                // Company falls back to the group name when the vehicle has none. This runs on the
                // worker thread started by OnLoaded, so only the plain list is touched here and
                // not the bound collection.
                _noRecordingVehicles.Add(new StatisticsNoRecordingModel
                {
                    Index = index++,
                    DevId = device.DevID,
                    DevName = device.DevName,
                    Company = string.IsNullOrEmpty(device.VehicleCompany)
                        ? DeviceManager.Instance.GetGroup(device.nGroup)?.Name
                        : device.VehicleCompany,
                    GroupName = DeviceManager.Instance.GetGroup(device.nGroup)?.Name,
                    GpsTime = device.TimeGPS,
                    Location = device.Location,
                    Spd = device.Spd,
                    Remark = device.Remark,
                    AlarmInfo = device.AlarmInfo,
                    GpsStatus = device.GPSStatu,
                    MirrorRecordState = mirrorRecord,
                    MainRecordState = mainRecord
                });
            });
        }

        /// <summary>
        /// 离线过滤未录像统计
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        /// <version>2016-10-8</version>
        private bool Filter(DeviceModel device)
        {
            // Online devices (IOnline == 1) always pass; offline ones pass only when the global
            // EnableStatisticOfflineNoRecording setting is on.
            return _appGlobalData.EnableStatisticOfflineNoRecording || device.IOnline == 1;
        }

        /// <summary>
        /// 判断车辆是否处于未录像状态
        /// </summary>
        /// <param name="state">The state.</param>
        private bool IsNoRecord(DeviceModel dev, VehicleStateModel state)
        {
            // Becomes true as soon as any enabled channel is flagged, or, failing that, when the
            // mirror status yields text.
            bool istopmark = false;
            uint noRecordition = 0;
            if(!dev.NoRecordingAlarmFlag.HasValue)
            {
                // The channel mask is the third status word without its low 8 bits; for example, a
                // uiStatus[2] of 0x0300 gives a mask of 0x03.
                noRecordition = state.uiStatus[2] >> 8;
            }
            else
            {
                noRecordition = dev.NoRecordingAlarmFlag.Value;
            }   
            // A flagged channel counts only if ChannelEnable reports it as enabled, and only
            // indexes below ChannelNum are tested.
            for (int i = 0; i < dev.ChannelNum; i++)
            {
                if (dev.ChannelEnable.ChannelEnable(i)&&BitHelper.BitGet(i, noRecordition))
                {
                    istopmark = true;
                    break;
                }
            }
            // The mirror status is consulted only when no main channel matched and the state
            // carries a mirror value.
            if (state.MirrorRecordStatus != null && !istopmark)
            {
                istopmark = !string.IsNullOrEmpty(VehicleStatusHelper.GetNoRecordingStatus(
                    (uint) state.MirrorRecordStatus, dev, false));
            }
            return istopmark;
        }

        /// <summary>
        /// 跳转车辆视频定位位置
        /// </summary>
        /// <param name="model">模型</param>
        private void OnCheckDevice(StatisticsAlarmModel model)
        {
            // A null parameter publishes nothing.
            if (model == null)
            {
                return;
            }
            CheckedSearchVehicleModel checkedModel = new CheckedSearchVehicleModel();
            checkedModel.Identity = _identity;
            checkedModel.DevId = model.DevId;
            checkedModel.DevName = model.DevName;
            // Subscribers of CheckSearchVehicleEvent receive the row's device ID and name plus
            // this view's identity.
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Publish(checkedModel);
        }

        /// <summary>
        /// 选择车辆
        /// </summary>
        /// <param name="model">车辆报警统计输出模型</param>
        private void OnSelect(StatisticsAlarmModel model)
        {
            if (model == null)
            {
                return;
            }
            SearchVehicleResultModel changedModel = new SearchVehicleResultModel();
            changedModel.Identity = _identity;
            changedModel.DevId = model.DevId;
            changedModel.DevName = model.DevName;
            // Same payload fields as the double-click, but sent on SelectSearchVehicleEvent as a
            // SearchVehicleResultModel.
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(changedModel);
        }

        /// <summary>
        /// 导出未录像信息
        /// </summary>
        private void OnExport()
        {
            // With nothing shown, a tip is raised instead of publishing an empty table.
            if (!NotRecordDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }
            DataTable table = new DataTable(ResourceHelper.FindKey("ChannelNotRecord"));
            // The four fixed columns; the disk-type columns added next make five or six, matching
            // the cells written per row below.
            table.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("StatisticsIndexColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsDevNameColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsCompanyColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsGroupColHeader"))
            });
            if (DiskType == 1)
            {
                table.Columns.Add(new DataColumn(ResourceHelper.FindKey("DiskTypeExt1")));
            }
            else if (DiskType == 3)
            {
                table.Columns.Add(new DataColumn(ResourceHelper.FindKey("DiskTypeExt3")));
            }
            else
            {
                table.Columns.AddRange(new[]
                    {
                        new DataColumn(ResourceHelper.FindKey("DiskTypeExt1")),
                        new DataColumn(ResourceHelper.FindKey("DiskTypeExt3"))
                    }
                );
            }
            // Rows come from NotRecordDataSource, so the export holds exactly the filtered rows on
            // screen. Index keeps the cache numbering, for example rows 1 and 3 when row 2 was
            // filtered out.
            for (int i = 0; i < NotRecordDataSource.Count; i++)
            {
                DataRow row = table.NewRow();
                row[0] = NotRecordDataSource[i].Index;
                row[1] = NotRecordDataSource[i].DevName;
                row[2] = NotRecordDataSource[i].Company;
                row[3] = NotRecordDataSource[i].GroupName;
                if (DiskType == 1)
                {
                    row[4] = NotRecordDataSource[i].MainRecordState;
                }
                else if (DiskType == 3)
                {
                    row[4] = NotRecordDataSource[i].MirrorRecordState;
                }
                else
                {
                    row[4] = NotRecordDataSource[i].MainRecordState;
                    row[5] = NotRecordDataSource[i].MirrorRecordState;
                }
                table.Rows.Add(row);
            }
            // The file name is the localized table name, an underscore and the local time as a
            // 14-digit yyyyMMddHHmmss stamp; no extension is added here.
            ExportModel model = new ExportModel
            {
                FileName = table.TableName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"),
                Data = table
            };
            // Writing the file is left to ExportDataEvent subscribers; this method only builds and
            // publishes the table.
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(model);
        }

        /// <summary>
        /// 查询未录像车辆
        /// </summary>
        private void OnFilter()
        {
            // Example: with cached rows A (main text only), B (mirror text only) and C (both),
            // DiskType 1 shows A and C, DiskType 3 shows B and C, and 0 shows all three.
            NotRecordDataSource.Clear();
            if (DiskType == 1)
            {
                NotRecordDataSource.AddRange(_noRecordingVehicles.Where(v => !string.IsNullOrEmpty(v.MainRecordState)));
            }
            else if (DiskType == 3)
            {
                NotRecordDataSource.AddRange(_noRecordingVehicles.Where(v => !string.IsNullOrEmpty(v.MirrorRecordState)));
            }
            else
            {
                NotRecordDataSource.AddRange(_noRecordingVehicles);
            }
            // Keeps the export caption in step with the visible count, for example the localized
            // Export text followed by "(2)" for two rows.
            ExportDesc = $@"{ResourceHelper.FindKey("Export")}({NotRecordDataSource.Count})";
        }

        /// <summary>
        /// 通过提示框画面提示
        /// </summary>
        /// <param name="message">提示信息</param>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        /// <summary>
        /// 加载界面时，载入数据
        /// </summary>
        private async void OnLoaded()
        {
            // Ignores a second Loaded event while a load is still running; _isLoading is the
            // private guard, while IsBusy is the bound flag.
            if (_isLoading)
            {
                return;
            }
            _isLoading = true;
            IsBusy = true;
            // Both lists are cleared on the calling thread before the worker starts, so the list
            // shows empty while loading.
            _noRecordingVehicles.Clear();
            NotRecordDataSource.Clear();
            try
            {
                // Loading runs on the thread pool. When started from the UI thread, the method
                // resumes there after the await, where OnFilter updates the bound collection.
                await Task.Run(() =>
                {
                    LoadNotRecordVehicles();
                });
                OnFilter();
            }
            catch (Exception ex)
            {
                // Only the message is logged. If loading fails partway, OnFilter is skipped, so
                // the list stays empty while the cache keeps the rows gathered so far until
                // DiskType is set or the next load clears it.
                CommonHelper.LogDebug(ex.Message);
            }
            finally
            {
                // Runs on success and on failure, so the view is never left busy and another load
                // can start.
                _isLoading = false;
                IsBusy = false;
            }
        }
    }
}
