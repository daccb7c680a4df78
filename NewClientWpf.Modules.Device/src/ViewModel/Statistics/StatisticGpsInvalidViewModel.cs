/*
 * Builds the list of vehicles whose GPS fix is currently invalid for a given set of device IDs,
 * with export and click-to-locate commands. OnLoaded runs LoadGpsInvalidVehicles on a worker
 * thread. That method keeps devices whose IOnline is 1, whose DevID is in the list and for which
 * IsGpsValid returns false. Each kept copy is filled with display values by one of three paths (JT
 * via GetJtDevInfo, T-box from ExtVehiGps, others via GetDevInfo and GetLocationDetail) and
 * becomes a row in _gpsInvalidVehicles. After the await, the rows move into the bound
 * GpsInvalidDataSource and the export caption shows the count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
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
    /// GPS无效统计页面数据类
    /// </summary>
    public class StatisticGpsInvalidViewModel : BaseDialogViewModel
    {
        #region private - field

        /// <summary>
        /// Device IDs to scan; matched with List.Contains, so an empty list yields no rows.
        /// </summary>
        private readonly List<string> _devIds;
        /// <summary>
        /// Buffer filled on the worker thread and copied into GpsInvalidDataSource after the await.
        /// </summary>
        private readonly List<StatisticsAlarmModel> _gpsInvalidVehicles = new List<StatisticsAlarmModel>();

        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;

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
        public StatisticGpsInvalidViewModel(List<string> devIds, string identity = "")
        {
            // Stores the caller's list itself, so later changes made by the caller are seen by the
            // next load.
            _devIds = devIds;
            GpsInvalidDataSource = new ObservableCollection<StatisticsAlarmModel>();
            // The source is empty here, so the caption starts with a count of 0.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({GpsInvalidDataSource.Count})";

            InitCommand();
            // Services are resolved after the commands are created. The handlers read
            // _eventAggregator only when executed, so the order is harmless unless a command runs
            // during construction.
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
            // Set raises the change notification so the bound caption follows the row count.
            set => Set(() => ExportDesc, ref _exportDesc, value);
        }

        /// <summary>
        /// GPS无效车辆数据源
        /// </summary>
        public ObservableCollection<StatisticsAlarmModel> GpsInvalidDataSource { get; set; }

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

        private void InitIoc()
        {
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            // Every publish in this class goes through this aggregator.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        #endregion

        #region private - command method

        private void InitCommand()
        {
            ExportCommand = new DelegateCommand(OnExport);
            SelectCommand = new DelegateCommand<StatisticsAlarmModel>(OnSelect);
            MouseDoubleClickCommand = new DelegateCommand<StatisticsAlarmModel>(OnCheckDevice);
        }

        /// <summary>
        /// Double-click publishes CheckSearchVehicleEvent for the row, tagged with the
        /// constructor's identity. A null row does nothing.
        /// </summary>
        private void OnCheckDevice(StatisticsAlarmModel model)
        {
            if (model == null)
            {
                return;
            }


            var checkModel = new CheckedSearchVehicleModel
            {
                Identity = _identity,
                DevId = model.DevId,
                DevName = model.DevName
            };
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Publish(checkModel);
        }
        /// <summary>
        /// Single-click publishes SelectSearchVehicleEvent for the row. A null row does nothing.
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
        /// Exports the displayed rows. With none it shows the "NoDataToExport" tip and publishes no
        /// export.
        /// </summary>
        private void OnExport()
        {
            if (!GpsInvalidDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            // The resource-named table title also begins the export file name.
            var dt = new DataTable(ResourceHelper.FindKey("StatisticsInvalidGpsHeader"));
            dt.Columns.AddRange(
                new[]
                {
                    new DataColumn(ResourceHelper.FindKey("StatisticsIndexColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsDevNameColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsCompanyColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsGroupColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsGpsTimeColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsLocationColHeader")),
                    new DataColumn(ResourceHelper.FindKey("LastValidGpsTime")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsStatusColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsSpeedColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsAlarmColHeader")),
                    new DataColumn(ResourceHelper.FindKey("StatisticsOtherColHeader"))
                });
            // Columns are addressed by position, so item[0] to item[10] must follow the
            // eleven-column order above. For example, item[6] is the last valid GPS time and
            // item[8] is the speed.
            for (var i = 0; i < GpsInvalidDataSource.Count; i++)
            {
                var item = dt.NewRow();
                item[0] = GpsInvalidDataSource[i].Index;
                item[1] = GpsInvalidDataSource[i].DevName;
                item[2] = GpsInvalidDataSource[i].Company;
                item[3] = GpsInvalidDataSource[i].GroupName;
                item[4] = GpsInvalidDataSource[i].GpsTime;
                item[5] = GpsInvalidDataSource[i].Location;
                item[6] = GpsInvalidDataSource[i].LastValidTime;
                item[7] = GpsInvalidDataSource[i].GpsStatus;
                item[8] = GpsInvalidDataSource[i].Spd;
                item[9] = GpsInvalidDataSource[i].AlarmInfo;
                item[10] = GpsInvalidDataSource[i].Remark;
                dt.Rows.Add(item);
            }

            // The file name is the table name, "_" and a 14-digit local timestamp.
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
            // The tip is shown by publishing ShowTipEvent rather than opening a window directly.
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
            // Guards against a second load while one is running; the flag is cleared once the rows
            // are shown, whether or not the scan throws.
            if (_isLoading)
            {
                return;
            }

            _isLoading = true;
            IsBusy = true;
            // Both lists are cleared first, so a reload replaces the rows instead of adding to
            // them.
            _gpsInvalidVehicles.Clear();
            GpsInvalidDataSource.Clear();

            try
            {
                // The scan and the IsGpsValid checks it calls run on a thread-pool thread; the
                // code after the await runs back on the caller's context.
                await Task.Run(() =>
                {
                    LoadGpsInvalidVehicles();
                });
            }
            catch (Exception)
            {
                // This class has no finally block: if the scan throws, only the flag is reset
                // here, and the AddRange and IsBusy reset below still run.
                _isLoading = false;
            }

            // If the scan throws, the rows collected so far are still shown and the flag is cleared
            // so a later load can run.
            GpsInvalidDataSource.AddRange(_gpsInvalidVehicles);

            _isLoading = false;
            IsBusy = false;
            // Recomputed after the rows are added, so the caption matches what the grid shows.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({GpsInvalidDataSource.Count})";
        }

        /// <summary>
        /// 加载GPS无效车辆
        /// </summary>
        private void LoadGpsInvalidVehicles()
        {
            // The speed unit is read once per load and passed to GetDevInfo for speed and mileage
            // formatting.
            var speedUnit = CommonHelper.GetAppSpeedUnit();
            // Row number for the Index column, starting at 1 and incremented once per added row.
            var i = 1;
            var devices = new List<DeviceModel>();
            // The Where clause looks up state for every online, listed device through IsGpsValid.
            // Only devices judged invalid are copied into new DeviceModel objects, so the field
            // writes below never touch the shared device list.
            DeviceManager.Instance.Devices.Where(d =>
                d.IOnline == 1 && _devIds.Contains(d.DevID) && !IsGpsValid(d, d.IsJtDev)).ToList().ForEach(d =>
            {
                var deviceModel = new DeviceModel();
                deviceModel.MemberClone(d);
                devices.Add(deviceModel);
            });
            devices.ForEach(device =>
            {
                var vehicleState = DeviceManager.Instance.GetStatus(device.DevID);
                // Alarm text is computed for every device, but only the JT and plain branches
                // store it. The T-box branch uses ExtVehiGps.AlarmInfo instead.
                var alarmInfo = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(vehicleState, device);

                // Default shown when no last valid time is available, such as a non-JT, non-T-box
                // device whose state is null.
                var lastValidGpsTime = ResourceHelper.FindKey("None");
                //获取车辆最新状态详细信息
                if (device.IsJtDev)
                {
                    var jtState = JtVehicleStateManager.Instance.GetStatus(device.DevID);
                    GetJtDevInfo(jtState, device, alarmInfo);
                    // The null-conditional passes null to GetLastValidGpsTime when the JT state is
                    // missing.
                    lastValidGpsTime = CommonHelper.GetLastValidGpsTime(jtState?.LastValidGpsTime);
                }
                else if (device.IsTboxDev())
                {
                    // T-box devices take all their display values from ExtVehiGps. GPS status is
                    // left blank and the last valid time equals the device time.
                    device.AlarmInfo = device.ExtVehiGps.AlarmInfo;
                    device.GPSStatu = string.Empty;
                    device.Location = device.ExtVehiGps.LocationData;
                    device.TimeGPS = device.ExtVehiGps.DevTime.ToString("yyyy-MM-dd HH:mm:ss");
                    lastValidGpsTime = device.TimeGPS;
                }
                else
                {
                    // Without a state none of the fields are refreshed, and the row shows whatever
                    // values were copied from the device.
                    if (vehicleState != null)
                    {
                        GetDevInfo(vehicleState, device, speedUnit, alarmInfo);
                        lastValidGpsTime = CommonHelper.GetLastValidGpsTime(vehicleState.LastValidGpsTime);
                    }
                    
                }


                // AlarmInfo is read from the device rather than from alarmInfo, so each branch's
                // choice of alarm text is what gets exported. Company falls back to the group name
                // when VehicleCompany is empty.
                _gpsInvalidVehicles.Add(new StatisticsAlarmModel
                {
                    Index = i++,
                    DevId = device.DevID,
                    DevName = device.DevName,
                    Company = string.IsNullOrEmpty(device.VehicleCompany)? DeviceManager.Instance.GetGroup(device.nGroup)?.Name: device.VehicleCompany,
                    GroupName = DeviceManager.Instance.GetGroup(device.nGroup)?.Name,
                    GpsTime = device.TimeGPS,
                    LastValidTime = lastValidGpsTime,
                    Location = device.Location,
                    Spd = device.Spd,
                    Remark = device.Remark,
                    AlarmInfo = device.AlarmInfo,
                    GpsStatus = device.GPSStatu
                });
            });
        }

        /// <summary>
        /// Fills a JT device copy from its JT state and does nothing when the state is null.
        /// Location is always set to the "InValid" text without any address lookup.
        /// </summary>
        private static void GetJtDevInfo(JtVehicleStateModel jtStatus, DeviceModel device, string alarmInfo)
        {
            if (jtStatus != null)
            {
                device.Location = ResourceHelper.FindKey("InValid");
                device.TimeGPS = jtStatus.GpsTime;
                device.Spd = jtStatus.Spd;
                device.AlarmInfo = alarmInfo;
                device.LiCheng = jtStatus.Mileage;
                device.GPSStatu = VehicleStatusHelper.GetMonitorJtVehicleStatus(jtStatus, device);
                device.Remark = VehicleStatusHelper.GetMonitorJtVehicleOtherStatus(jtStatus, device);
            }
        }

        /// <summary>
        /// Fills a plain device copy from its state, and does nothing when the state is null.
        /// </summary>
        private static void GetDevInfo(VehicleStateModel vehicleState, DeviceModel device, int speedUnit,
            string alarmInfo)
        {
            if (vehicleState != null)
            {
                // Coordinates are stored as integers scaled by one million. For example, a
                // Latitude of 22543210 becomes 22.54321 after dividing and rounding to six places.
                // InvariantCulture keeps the decimal point as '.' in any locale.
                device.nWeiDu = (Math.Round(vehicleState.Latitude / 1000000.0, 6))
                    .ToString(CultureInfo.InvariantCulture);
                device.nJingDu = (Math.Round(vehicleState.Longitude / 1000000.0, 6))
                    .ToString(CultureInfo.InvariantCulture);
                device.Location = GetLocationDetail(vehicleState, device);
                device.TimeGPS = vehicleState.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
                // Speed text combines the raw speed, the app's speed unit and the heading; mileage
                // below uses the same unit.
                device.Spd = CommonHelper.GetSpeedWithUnitAndDirection(vehicleState.Speed, speedUnit,
                    vehicleState.Direction);
                device.YouLiang = vehicleState.YouLiang;
                device.AlarmInfo = alarmInfo;
                device.LiCheng = CommonHelper.GetMileageWithUnit(vehicleState.LiCheng, speedUnit);
                device.GPSStatu = VehicleStatusHelper.GetMonitorVehicleStatus(device, vehicleState);
                device.Remark = VehicleStatusHelper.GetMonitorVehicleOtherStatus(device, vehicleState, null);
            }
        }

        /// <summary>
        /// Picks a display location in three steps. It geocodes the current position if
        /// CommonHelper judges it valid, otherwise the last valid position, otherwise it returns
        /// the "InValid" text.
        /// </summary>
        private static string GetLocationDetail(VehicleStateModel data, DeviceModel find)
        {
            var lat = data.Latitude / 1000000.0;
            var lng = data.Longitude / 1000000.0;
            var pos = $"{lat:f6},{lng:f6}";
            // Longitude comes first and latitude second in IsValidPosition, while
            // GetVehicleLocation takes latitude before longitude.
            if (CommonHelper.IsValidPosition(data.Longitude, data.Latitude))
                pos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.Latitude, data.Longitude);
            else if (CommonHelper.IsValidPosition(data.LastValidLongitude, data.LastValidLatitude))
            {
                lat = data.LastValidLatitude / 1000000.0;
                lng = data.LastValidLongitude / 1000000.0;
                pos = $"{lat:f6},{lng:f6}";
                pos = VehicleLocateManager.Instance.GetVehicleLocation(find.nID, data.LastValidLatitude,
                    data.LastValidLongitude);
            }
            else
            {
                pos = ResourceHelper.FindKey("InValid");
            }

            // The chosen text is also written back to the passed state object, not only returned.
            data.Location = pos;
            return pos;
        }

        /// <summary>
        /// Returns true when the device's fix counts as valid. Devices returning false are the ones
        /// listed.
        /// </summary>
        private bool IsGpsValid(DeviceModel dev, bool isJtDev)
        {
            if (isJtDev)
            {
                var jtState = JtVehicleStateManager.Instance.GetStatus(dev.DevID);
                // A JT device with no state counts as valid and is left out of the list. A plain
                // device with no state, further down, counts as invalid and is listed.
                if (jtState == null) return true;

                // A JT fix needs both the GNSS valid flag and a position that CommonHelper
                // accepts.
                return jtState.IsGnssValid && CommonHelper.IsValidPosition(jtState.Longitude, jtState.Latitude);
            }
            // T-box devices rely only on the GpsValid flag of ExtVehiGps.
            if (dev.IsTboxDev())
                return dev.ExtVehiGps.GpsValid;

            var st = DeviceManager.Instance.GetStatus(dev.DevID);
            if (st == null) return false;

            return CommonHelper.IsValidGps(st);
        }

        /// <summary>
        /// 页面关闭触发
        /// </summary>
        public override void OnUnloaded()
        {
            // No cleanup of its own; the loaded rows remain until the next OnLoaded clears them.
            base.OnUnloaded();
        }

        #endregion
    }
}
