/*
 * Builds the list of vehicles with a disk alarm for a given set of device IDs, and lets the user
 * export it or jump to a vehicle. OnLoaded runs LoadDiskVehicles on a worker thread. That method
 * walks DeviceManager.Instance.Devices, keeps devices whose IOnline is 1 and whose DevID is in the
 * list, skips those where IsTboxDev() is true, and asks IsDiskError for an alarm text. Each device
 * with such a text becomes one row in _diskAlarmVehicles. After the await, the rows are copied
 * into the bound DiskAlarmDataSource and the export label is refreshed. The commands read only
 * DiskAlarmDataSource rows and publish their results through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;

namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    /// <summary>
    /// 磁盘统计页面数据类
    /// </summary>
    public class StatisticDiskViewModel : BaseDialogViewModel
    {
        #region private - field

        /// <summary>
        /// Device IDs to include in the scan; matched with List.Contains, so an empty list yields
        /// no rows.
        /// </summary>
        private readonly List<string> _devIds;
        /// <summary>
        /// Worker-side buffer that LoadDiskVehicles fills inside Task.Run. The bound
        /// ObservableCollection is only touched after the await, never from the background thread.
        /// </summary>
        private readonly List<StatisticsAlarmModel> _diskAlarmVehicles = new List<StatisticsAlarmModel>();

        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Backing field for the export button caption, which carries the current row count.
        /// </summary>
        private string _exportDesc;
        private bool _isLoading;
        private string _identity;

        #endregion

        #region ctor

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="devIds"></param>
        /// <param name="identity"></param>
        public StatisticDiskViewModel(List<string> devIds, string identity = "")
        {
            _devIds = devIds;
            DiskAlarmDataSource = new ObservableCollection<StatisticsAlarmModel>();
            // The collection is empty here, so the caption starts as the "Export" resource
            // followed by "(0)".
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({DiskAlarmDataSource.Count})";

            // Commands are created before the services are resolved. The handlers read
            // _eventAggregator and _identity only when invoked, so this order is harmless as long
            // as nothing executes a command during construction.
            InitCommand();
            InitIoc();
            _identity = identity;
        }

        #endregion

        #region public - 属性

        /// <summary>
        /// 导出描述
        /// </summary>
        public string ExportDesc
        {
            get => _exportDesc;
            // Set raises the property-changed notification so the bound caption updates when
            // OnLoaded recomputes the count.
            set => Set(() => ExportDesc, ref _exportDesc, value);
        }

        /// <summary>
        /// 磁盘报警车辆
        /// </summary>
        public ObservableCollection<StatisticsAlarmModel> DiskAlarmDataSource { get; set; }

        #endregion

        #region public - Command

        /// <summary>
        ///     导出命令
        /// </summary>
        public ICommand ExportCommand { get; private set; }

        /// <summary>
        /// 单击定位命令
        /// </summary>
        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// 双击检索命令
        /// </summary>
        public ICommand MouseDoubleClickCommand { get; private set; }

        #endregion

        #region private - ioc

        /// <summary>
        /// Resolves the event aggregator from the global service locator, which every publish in
        /// this class goes through.
        /// </summary>
        private void InitIoc()
        {
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        #endregion

        #region private - command method

        /// <summary>
        /// SelectCommand and MouseDoubleClickCommand take the clicked row as their parameter.
        /// ExportCommand takes none and works on the whole list.
        /// </summary>
        private void InitCommand()
        {
            ExportCommand = new DelegateCommand(OnExport);
            SelectCommand = new DelegateCommand<StatisticsAlarmModel>(OnSelect);
            MouseDoubleClickCommand = new DelegateCommand<StatisticsAlarmModel>(OnCheckDevice);

        }

        /// <summary>
        /// Double-click handler that asks for a search on the vehicle. A null parameter, such as a
        /// click on empty space, does nothing.
        /// </summary>
        private void OnCheckDevice(StatisticsAlarmModel model)
        {
            if (model == null)
            {
                return;
            }


            // Identity carries the value given to the constructor, so the listener can tell which
            // window the request came from.
            var checkModel = new CheckedSearchVehicleModel
            {
                Identity = _identity,
                DevId = model.DevId,
                DevName = model.DevName
            };
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Publish(checkModel);
        }
        /// <summary>
        /// Single-click handler that publishes SelectSearchVehicleEvent for the clicked row. It
        /// ignores null the same way as OnCheckDevice.
        /// </summary>
        private void OnSelect(StatisticsAlarmModel model)
        {
            if (model == null)
            {
                return;
            }


            var selectedModel = new SearchVehicleResultModel
            {
                Identity = _identity,
                DevId = model.DevId,
                DevName = model.DevName
            };
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(selectedModel);
        }

        /// <summary>
        /// Exports the rows currently shown, not _diskAlarmVehicles. With no rows it shows the
        /// "NoDataToExport" tip and publishes nothing.
        /// </summary>
        private void OnExport()
        {
            if (!DiskAlarmDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            // The table name comes from a resource and also becomes the start of the export file
            // name.
            var dt = new DataTable(ResourceHelper.FindKey("StatisticsDiskHeader"));
            dt.Columns.AddRange(
                new[]
                {
                    new DataColumn(ResourceHelper.FindKey("StatisticsIndexColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsDevNameColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsCompanyColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsGroupColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsAlarmColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsOtherColHeader"))
                });
            // Cells are filled by position, so item[0] to item[5] must keep the same order as the
            // six columns added above: index, name, company, group, alarm and remark.
            for (var i = 0; i < DiskAlarmDataSource.Count; i++)
            {
                var item = dt.NewRow();
                item[0] = DiskAlarmDataSource[i].Index;
                item[1] = DiskAlarmDataSource[i].DevName;
                item[2] = DiskAlarmDataSource[i].Company;
                item[3] = DiskAlarmDataSource[i].GroupName;
                item[4] = DiskAlarmDataSource[i].AlarmInfo;
                item[5] = DiskAlarmDataSource[i].Remark;
                dt.Rows.Add(item);
            }

            // The file name is the table name, an underscore and a 14-digit local timestamp.
            var exportModel = new ExportModel
            {
                FileName = dt.TableName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"),
                Data = dt
            };

            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
        }

        #endregion

        #region private - method

        /// <summary>
        /// 显示提示框
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // Shows the tip by publishing ShowTipEvent with a TipWindowViewModel rather than
            // opening a window directly.
            var tipTask = new TipWindowViewModel { Message = message };
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(tipTask);
        }

        #endregion

        #region public - override method

        /// <summary>
        /// 初始化调用
        /// </summary>
        public override async void OnLoaded()
        {
            // Guards against a second load starting while one is still running; the flag is
            // cleared when the load finishes, whether or not it succeeds.
            if (_isLoading)
            {
                return;
            }

            _isLoading = true;
            IsBusy = true;
            // Both lists are cleared before loading, so repeated loads replace the rows instead of
            // appending to them.
            _diskAlarmVehicles.Clear();
            DiskAlarmDataSource.Clear();

            try
            {
                // The device scan runs on a thread-pool thread. Execution continues on the
                // caller's context after the await, where DiskAlarmDataSource is filled.
                await Task.Run(() =>
                {
                    LoadDiskVehicles();
                });

                // If LoadDiskVehicles throws, the list stays empty, and the flags are still cleared
                // below so later loads can run.
                DiskAlarmDataSource.AddRange(_diskAlarmVehicles);
            }
            catch (Exception)
            {
                // A failed scan leaves the list empty.
            }
            finally
            {
                _isLoading = false;
                IsBusy = false;
            }
            // Runs after the finally block, so the caption shows the final row count whether the
            // load succeeded or not.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({DiskAlarmDataSource.Count})";
        }

        /// <summary>
        /// 加载磁盘报警车辆
        /// </summary>
        private void LoadDiskVehicles()
        {
            // Row number for the Index column. It is only incremented when a row is added, so
            // indexes run 1, 2, 3 and so on with no gaps.
            var i = 1;
            var devices = new List<DeviceModel>();
            // Each matching device is copied into a new DeviceModel through MemberClone. The
            // AlarmInfo, GPSStatu and Remark assignments below therefore land on that new object,
            // not on the instance held in DeviceManager.Instance.Devices.
            DeviceManager.Instance.Devices.Where(d => d.IOnline == 1 && _devIds.Contains(d.DevID)).ToList().ForEach(d =>
            {
                var deviceModel = new DeviceModel();
                deviceModel.MemberClone(d);
                devices.Add(deviceModel);
            });
            devices.ForEach(device =>
            {
                // Devices for which IsTboxDev() is true never produce a disk row.
                if (device.IsTboxDev())
                {
                    return;
                }

                var vehicleState = DeviceManager.Instance.GetStatus(device.DevID);
                var jtState = JtVehicleStateManager.Instance.GetStatus(device.DevID);
                // Item1 says whether a disk alarm text was found and Item2 holds that text;
                // devices without one are dropped.
                var tuple = IsDiskError(device, vehicleState);
                if (!tuple.Item1)
                {
                    return;
                }

                var alarmInfo = tuple.Item2;
                if (string.IsNullOrEmpty(alarmInfo))
                {
                    return;
                }

                //获取车辆最新状态详细信息
                if (device.IsJtDev)
                {
                    // The status fields are only filled when a JT state exists and its GpsTime,
                    // after conversion with ToDateTime, differs from ConstDef.INVALID_GPS_TIME1.
                    // Otherwise the row is still added with the values copied from the device.
                    if (jtState != null)
                    {
                        if (jtState.GpsTime.ToDateTime().Equals(ConstDef.INVALID_GPS_TIME1)==false)
                        {
                            device.AlarmInfo = alarmInfo;
                            device.GPSStatu = VehicleStatusHelper.GetMonitorJtVehicleStatus(jtState, device);
                            device.Remark = VehicleStatusHelper.GetMonitorJtVehicleOtherStatus(jtState, device);
                        }
                    }
                }
                else
                {
                    if (vehicleState != null)
                    {
                        // Non-JT counterpart: the device's own state must exist and its GpsTime
                        // must differ from ConstDef.INVALID_GPS_TIME1 before alarm, status and
                        // remark are set.
                        if (vehicleState.GpsTime.Equals(ConstDef.INVALID_GPS_TIME1)==false)
                        {
                            device.AlarmInfo = alarmInfo;
                            device.GPSStatu = VehicleStatusHelper.GetMonitorVehicleStatus(device, vehicleState);
                            device.Remark = VehicleStatusHelper.GetMonitorVehicleOtherStatus(device, vehicleState, null);
                        }

                    }
                }


                // Company falls back to the group name when VehicleCompany is empty, so one device
                // can show the same text in both columns. GroupName is null when GetGroup finds
                // nothing.
                _diskAlarmVehicles.Add(new StatisticsAlarmModel
                {
                    Index = i++,
                    DevId = device.DevID,
                    DevName = device.DevName,
                    Company = string.IsNullOrEmpty(device.VehicleCompany)? DeviceManager.Instance.GetGroup(device.nGroup)?.Name: device.VehicleCompany,
                    GroupName = DeviceManager.Instance.GetGroup(device.nGroup)?.Name,
                    GpsTime = device.TimeGPS,
                    Location = device.Location,
                    Spd = device.Spd,
                    Remark = device.Remark,
                    AlarmInfo = alarmInfo,
                    GpsStatus = device.GPSStatu
                });
            });
        }

        /// <summary>
        /// Returns (true, text) when any disk alarm text is found, and (false, empty) otherwise.
        /// </summary>
        private Tuple<bool, string> IsDiskError(DeviceModel device, VehicleStateModel vehicleState)
        {
            var msg = string.Empty;
            // JT devices are checked for a single alarm type, ECMJT_JT_ALARM_MAINDISK_FAULT.
            if (device.IsJtDev)
            {
                msg = DeviceAlarmManager.Instance.GetJtVehicleAlarmInfoByType(device.DevID,
                    ((int)AlarmType.ECMJT_JT_ALARM_MAINDISK_FAULT).ToString(), device.IsJtDev);
            }
            else
            {
                // Other devices combine the ALARM_LOCAL_DISK_ERR alarm text with a disk alarm text
                // that CommonHelper derives from the state's uiStatus and the device's DiskType.
                var alarmItems = new List<string>();
                var localAlarmInfo = DeviceAlarmManager.Instance.GetJtVehicleAlarmInfoByType(device.DevID,
                    ((int)AlarmType.ALARM_LOCAL_DISK_ERR).ToString(), false);
                alarmItems.Add(localAlarmInfo);
                // Without a state only the alarm-manager text is used.
                if (vehicleState != null)
                {
                    alarmItems.Add(CommonHelper.GetDiskAlarmInfo(vehicleState.uiStatus, device.DiskType, device));
                }

                // The collected parts are joined with a comma into one string.
                msg = alarmItems.JoinTogether(StringSplitChar.Comma);
            }

            return Tuple.Create(!string.IsNullOrEmpty(msg), msg);
        }
        

        /// <summary>
        /// 页面关闭触发
        /// </summary>
        public override void OnUnloaded()
        {
            // No cleanup of its own; the loaded lists stay in memory until the next OnLoaded
            // clears them.
            base.OnUnloaded();
        }

        #endregion
    }
}
