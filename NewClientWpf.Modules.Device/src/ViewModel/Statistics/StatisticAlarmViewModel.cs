/*
 * Builds an alarm list for a given set of device IDs and lets the user act on its rows. On load,
 * the online devices among those IDs are copied from DeviceManager on a background task. Each copy
 * gets position, speed, status and alarm text from one of three sources, chosen by device kind,
 * and only devices with alarm text are kept. The rows are shown through AlarmDataSource, and the
 * Export label carries the row count. Selecting, double-clicking and exporting all publish Prism
 * events through the event aggregator, which is resolved from the service locator in the
 * constructor.
 */
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    /// <summary>
    /// 报警统计
    /// </summary>
    public class StatisticAlarmViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Filled by LoadAlarmVehicles on a worker thread and copied into AlarmDataSource only
        /// after the await in OnLoaded, so the bound collection is not touched during the
        /// background work.
        /// </summary>
        private readonly List<StatisticsAlarmModel> _alarmVehicles = new List<StatisticsAlarmModel>();

        /// <summary>
        /// Matched with Contains against each device's DevID, so duplicate IDs here have no effect;
        /// filtering walks the device list, not this one.
        /// </summary>
        private readonly List<string> _devIds;
        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;
        private string _exportDesc;
        private bool _isLoading;
        /// <summary>
        /// Copied into every published select and double-click entity.
        /// </summary>
        private string _identity;

        /// <summary>
        /// 报警统计
        /// </summary>
        /// <param name="identity">区分调用页面</param>
        public StatisticAlarmViewModel(List<string> devIds, string identity = "")
        {
            _devIds = devIds;
            AlarmDataSource = new ObservableCollection<StatisticsAlarmModel>();
            // The collection is still empty here, so the label ends in "(0)"; OnLoaded rewrites it
            // after loading, e.g. "(3)" for three rows.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({AlarmDataSource.Count})";
            InitCommand();
            InitIoc();
            _identity = identity;
        }

        public string ExportDesc
        {
            get => _exportDesc;
            set => Set(() => ExportDesc, ref _exportDesc, value);
        }

        public ObservableCollection<StatisticsAlarmModel> AlarmDataSource { get; set; }
        public ICommand ExportCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }
        public ICommand MouseDoubleClickCommand { get; private set; }
        public ICommand ScrollChangedCommand { get; private set; }

        private void InitIoc()
        {
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        private void InitCommand()
        {
            ExportCommand = new DelegateCommand(OnExport);
            SelectCommand = new DelegateCommand<StatisticsAlarmModel>(OnSelect);
            MouseDoubleClickCommand = new DelegateCommand<StatisticsAlarmModel>(OnCheckDevice);
            ScrollChangedCommand = new DelegateCommand<ScrollChangedEventArgs>(OnScrollChanged);
        }

        private void OnScrollChanged(ScrollChangedEventArgs e)
        {
            // The second test is true only when the view is scrolled to the very bottom and not at
            // the top, with a 0.001 tolerance for floating-point offsets.
            if (!(e.OriginalSource is ScrollViewer scrollViewer)) return;
            if (Math.Abs(e.VerticalOffset) > 0.001 &&
                Math.Abs(e.VerticalOffset - scrollViewer.ScrollableHeight) < 0.001) return;
        }

        private void OnCheckDevice(StatisticsAlarmModel model)
        {
            // A null parameter is ignored; otherwise the row's ID and name are published with the
            // caller identity.
            if (model == null) return;
            var entity = new CheckedSearchVehicleModel
            {
                Identity = _identity,
                DevId = model.DevId,
                DevName = model.DevName
            };
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Publish(entity);
        }

        private void OnSelect(StatisticsAlarmModel model)
        {
            // Same three fields as the double-click entity, but published as a
            // SelectSearchVehicleEvent.
            if (model == null) return;
            var entity = new SearchVehicleResultModel
            {
                Identity = _identity,
                DevId = model.DevId,
                DevName = model.DevName
            };
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(entity);
        }

        private void OnExport()
        {
            // With no rows, a tip is shown instead of publishing an empty table.
            if (!AlarmDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            var table = new DataTable(ResourceHelper.FindKey("StatisticsAlarmHeader"));
            // The column order here must match the row[0] to row[9] indices below; adding or
            // moving a column means changing both.
            table.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("StatisticsIndexColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsDevNameColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsCompanyColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsGroupColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsGpsTimeColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsLocationColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsSpeedColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsAlarmColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsStatusColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsOtherColHeader"))
            });
            for (int i = 0; i < AlarmDataSource.Count; i++)
            {
                var row = table.NewRow();
                // The columns are created without a type, so they hold strings and every value,
                // including the integer Index, is stored converted to text.
                row[0] = AlarmDataSource[i].Index;
                row[1] = AlarmDataSource[i].DevName;
                row[2] = AlarmDataSource[i].Company;
                row[3] = AlarmDataSource[i].GroupName;
                row[4] = AlarmDataSource[i].GpsTime;
                row[5] = AlarmDataSource[i].Location;
                row[6] = AlarmDataSource[i].Spd;
                row[7] = AlarmDataSource[i].AlarmInfo;
                row[8] = AlarmDataSource[i].GpsStatus;
                row[9] = AlarmDataSource[i].Remark;
                table.Rows.Add(row);
            }

            // The name is the localized table name plus a local timestamp down to the second, so
            // two exports in the same second get the same name.
            var entity = new ExportModel { FileName = table.TableName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"), Data = table };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(entity);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        public override async void OnLoaded()
        {
            // Guards against a second load starting while one is still running; the flag is
            // cleared when the load finishes, whether or not it succeeds.
            if (_isLoading) return;
            _isLoading = true;
            IsBusy = true;
            // Both lists are emptied before the background task, so a reload starts from nothing
            // and the grid stays empty while it runs.
            _alarmVehicles.Clear();
            AlarmDataSource.Clear();
            try
            {
                // Only the loading runs on the thread pool; AddRange after the await runs back on
                // the calling context.
                await Task.Run(() =>
                {
                    LoadAlarmVehicles();
                });
                AlarmDataSource.AddRange(_alarmVehicles);
            }
            catch (Exception ex)
            {
                // If loading throws partway, AddRange is skipped and nothing is shown, though
                // _alarmVehicles keeps the partial entries until the next load clears it.
                ShowTip(ex.Message);
            }
            finally
            {
                _isLoading = false;
                IsBusy = false;
            }
            // Runs after the finally block and counts only the rows shown, so it is zero after a
            // failed load.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({AlarmDataSource.Count})";
        }

        private void LoadAlarmVehicles()
        {
            // Read once and passed to every device that takes the GetDevInfo branch.
            var speedUnit = CommonHelper.GetAppSpeedUnit();
            // Advanced only for devices that are added, so numbers run 1..n without gaps even when
            // devices without alarms are skipped.
            var index = 1;
            var devices = new List<DeviceModel>();
            // ToList takes a snapshot of online devices (IOnline == 1) with a listed ID, and each
            // is copied into a new DeviceModel, so the field writes below go to those copies, not
            // to the objects in DeviceManager.Instance.Devices.
            DeviceManager.Instance.Devices.Where(d => d.IOnline == 1 && _devIds.Contains(d.DevID)).ToList().ForEach(d =>
            {
                var model = new DeviceModel();
                model.MemberClone(d);
                devices.Add(model);
            });
            devices.ForEach(device =>
            {
                var vehicleState = DeviceManager.Instance.GetStatus(device.DevID);
                var jtStatus =  JtVehicleStateManager.Instance.GetStatus(device.DevID);
                var alarmInfo = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(vehicleState, device);
                // No alarm text means the device is left out and the index is not advanced.
                if (string.IsNullOrEmpty(alarmInfo)) return;
                // The JT test comes first, so a device that is both JT and Tbox takes the JT
                // branch.
                if (device.IsJtDev)
                {
                    GetJtDevInfo(jtStatus, device, alarmInfo);
                }
                else if (device.IsTboxDev())
                {
                    // Tbox rows take their alarm text from ExtVehiGps, not from alarmInfo, which
                    // here only decides whether the device is listed; speed and remark keep their
                    // cloned values.
                    device.AlarmInfo = device.ExtVehiGps.AlarmInfo;
                    device.GPSStatu = string.Empty;
                    device.Location = device.ExtVehiGps.LocationData;
                    device.TimeGPS = device.ExtVehiGps.DevTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    GetDevInfo(vehicleState, device, speedUnit, alarmInfo);
                }
                // Company falls back to the group name when VehicleCompany is empty, so both
                // columns can show the same text.
                _alarmVehicles.Add(new StatisticsAlarmModel
                {
                    Index = index++,
                    DevId = device.DevID,
                    DevName = device.DevName,
                    Company = string.IsNullOrEmpty(device.VehicleCompany) ? DeviceManager.Instance.GetGroup(device.nGroup)?.Name : device.VehicleCompany,
                    GroupName = DeviceManager.Instance.GetGroup(device.nGroup)?.Name,
                    GpsTime = device.TimeGPS,
                    Location = device.Location,
                    Spd = device.Spd,
                    Remark = device.Remark,
                    AlarmInfo = device.AlarmInfo,
                    GpsStatus = device.GPSStatu
                });
            });
        }

        private static void GetJtDevInfo(JtVehicleStateModel jtStatus, DeviceModel device, string alarmInfo)
        {
            // With no JT status, the device keeps its cloned values and is still listed, with
            // whatever AlarmInfo the clone carried.
            if (jtStatus != null)
            {
                // Shows the localized "InValid" text instead of a position when the GNSS fix is
                // not valid.
                device.Location = jtStatus.IsGnssValid ? jtStatus.Location : ResourceHelper.FindKey("InValid");
                device.TimeGPS = jtStatus.GpsTime;
                device.Spd = jtStatus.Spd;
                device.AlarmInfo = alarmInfo;
                device.LiCheng = jtStatus.Mileage;
                device.GPSStatu = VehicleStatusHelper.GetMonitorJtVehicleStatus(jtStatus, device);
                device.Remark = VehicleStatusHelper.GetMonitorJtVehicleOtherStatus(jtStatus, device);
            }
        }

        private static void GetDevInfo(VehicleStateModel vehicleState, DeviceModel device, int speedUnit, string alarmInfo)
        {
            if (vehicleState != null)
            {
                // The raw value is in millionths of a degree, e.g. 22543210 becomes 22.54321 and
                // then "22.54321"; invariant culture keeps the decimal point a '.', so the comma
                // in "lat,lng" below stays the only separator.
                device.nWeiDu = Math.Round(vehicleState.Latitude / 1000000.0, 6)
                        .ToString(CultureInfo.InvariantCulture);
                device.nJingDu = Math.Round(vehicleState.Longitude / 1000000.0, 6)
                    .ToString(CultureInfo.InvariantCulture);
                // The formatted coordinates are used only when CommonHelper.IsValidGps accepts the
                // state; otherwise the localized invalid text is used.
                device.Location = CommonHelper.IsValidGps(vehicleState)
                    ? device.nWeiDu + "," + device.nJingDu
                    : ResourceHelper.FindKey("InValid");
                device.TimeGPS = vehicleState.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
                // Speed and mileage are formatted with the unit read once in LoadAlarmVehicles.
                device.Spd = CommonHelper.GetSpeedWithUnitAndDirection(vehicleState.Speed, speedUnit,
                    vehicleState.Direction);
                device.YouLiang = vehicleState.YouLiang;
                device.LiCheng = CommonHelper
                    .GetMileageWithUnit(vehicleState.LiCheng, speedUnit);
                device.AlarmInfo = alarmInfo;
                device.GPSStatu = VehicleStatusHelper.GetMonitorVehicleStatus(device, vehicleState);
                device.Remark = VehicleStatusHelper.GetMonitorVehicleOtherStatus(device, vehicleState, null);
            }
        }

        public override void OnUnloaded()
        {
            base.OnUnloaded();
        }
    }
}
