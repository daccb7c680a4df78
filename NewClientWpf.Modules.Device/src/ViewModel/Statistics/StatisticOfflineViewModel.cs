/*
 * Lists the offline devices among a caller-supplied set of device ids and lets the user select,
 * double-click or export them. OnLoaded clears both lists, runs LoadOfflineVehicles inside
 * Task.Run to fill the _offlineVehicles buffer, and after the await copies that buffer into the
 * bound OfflineDataSource. Each row's fields come from one of three status sources, depending on
 * the device kind. Selecting, double-clicking, exporting and showing tips all publish events
 * through the event aggregator, so the commands only work once InitIoc has run.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    public class StatisticOfflineViewModel : Infrastructure.BaseDialogViewModel
    {
        /// <summary>
        /// Bound list of rows. It stays empty until a load finishes and is cleared again at the
        /// start of every OnLoaded.
        /// </summary>
        public ObservableCollection<StatisticsAlarmModel> OfflineDataSource { get; set; }

        public ICommand ExportCommand { get; private set; }

        public ICommand SelectCommand { get; private set; }

        public ICommand MouseDoubleClickCommand { get; private set; }

        /// <summary>
        /// Stored as given, not copied. Because the same List object is held, any later change the
        /// caller makes to it affects the next load's filter.
        /// </summary>
        private readonly List<string> _devIds;

        /// <summary>
        /// Staging buffer that only the background task writes. OfflineDataSource is filled from it
        /// after the await.
        /// </summary>
        private readonly List<StatisticsAlarmModel> _offlineVehicles = new List<StatisticsAlarmModel>();

        private Infrastructure.Interfaces.IAppSettingService _appSettingService;
        private Prism.Events.IEventAggregator _eventAggregator;
        private string _exportDesc;
        private bool _isLoading;
        /// <summary>
        /// Copied into every selection and double-click event payload. It stays empty unless the
        /// caller passes a value.
        /// </summary>
        private string _identity;
        /// <summary>
        /// 导出
        /// </summary>
        public string ExportDesc
        {
            get { return _exportDesc; }
            set { Set(() => ExportDesc, ref _exportDesc, value); }
        }

        public StatisticOfflineViewModel(List<string> devIds, string identity = "")
        {
            _devIds = devIds;
            OfflineDataSource = new ObservableCollection<StatisticsAlarmModel>();
            // The count is always 0 here, so the label shows the export text followed by (0) until
            // the first load completes.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({OfflineDataSource.Count})";

            // Must run before InitCommand's handlers can execute, because every handler publishes
            // through _eventAggregator.
            InitIoc();
            InitCommand();
            _identity = identity;
        }

        private void InitIoc()
        {
            _appSettingService = ServiceLocator.Current.GetInstance<Infrastructure.Interfaces.IAppSettingService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<Prism.Events.IEventAggregator>();
        }

        private void InitCommand()
        {
            ExportCommand = new DelegateCommand(OnExport);
            SelectCommand = new DelegateCommand<StatisticsAlarmModel>(OnSelect);
            MouseDoubleClickCommand = new DelegateCommand<StatisticsAlarmModel>(OnCheckDevice);
        }

        /// <summary>
        /// 双击
        /// </summary>
        /// <param name="model"></param>
        private void OnCheckDevice(StatisticsAlarmModel model)
        {
            // The command can fire with no row under the pointer, so a null argument does nothing.
            if (null == model) { return; }

            // This payload carries the same three fields as OnSelect's, but its type and event
            // differ, so subscribers can tell a double-click from a plain selection.
            CheckedSearchVehicleModel selectedModel = new CheckedSearchVehicleModel();
            selectedModel.Identity = _identity;
            selectedModel.DevId = model.DevId;
            selectedModel.DevName = model.DevName;
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Publish(selectedModel);
        }

        /// <summary>
        /// 选中
        /// </summary>
        /// <param name="model"></param>
        private void OnSelect(StatisticsAlarmModel model)
        {
            if (null == model) { return; }

            SearchVehicleResultModel selectedModel = new SearchVehicleResultModel();
            selectedModel.Identity = _identity;
            selectedModel.DevId = model.DevId;
            selectedModel.DevName = model.DevName;
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(selectedModel);
        }

        #region 导出
        private void OnExport()
        {
            // With no rows, the user gets a tip and no ExportDataEvent is published.
            if (!OfflineDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            // The localized table name also becomes the start of the export file name.
            DataTable dt = new DataTable(ResourceHelper.FindKey("StatisticsOfflineHeader"));
            dt.Columns.AddRange(new[]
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

            // Cells are filled by position, so dr[0]..dr[9] must follow the column order declared
            // above. The columns are untyped, so each value is stored as a string.
            for (int i = 0; i < OfflineDataSource.Count; i++)
            {
                var dr = dt.NewRow();
                dr[0] = OfflineDataSource[i].Index;
                dr[1] = OfflineDataSource[i].DevName;
                dr[2] = OfflineDataSource[i].Company;
                dr[3] = OfflineDataSource[i].GroupName;
                dr[4] = OfflineDataSource[i].GpsTime;
                dr[5] = OfflineDataSource[i].Location;
                dr[6] = OfflineDataSource[i].Spd;
                dr[7] = OfflineDataSource[i].AlarmInfo;
                dr[8] = OfflineDataSource[i].GpsStatus;
                dr[9] = OfflineDataSource[i].Remark;
                dt.Rows.Add(dr);
            }

            // The file name is the table name, an underscore, and the local time down to the
            // second as yyyyMMddHHmmss.
            ExportModel exportModel = new ExportModel
            {
                FileName = $"{dt.TableName}_{DateTime.Now:yyyyMMddHHmmss}",
                Data = dt
            };

            // This method writes no file itself. Producing the output is left to whatever
            // subscribes to ExportDataEvent.
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new Infrastructure.TipWindowViewModel() { Message = message });
        }
        #endregion

        public async override void OnLoaded()
        {
            // A second OnLoaded while a load is still running returns at once. The flag is cleared
            // below when the load ends, whether or not it succeeds.
            if (_isLoading) { return; }
            _isLoading = true;
            IsBusy = true;

            // Both lists are cleared first so a reload replaces the rows instead of appending to
            // them.
            _offlineVehicles.Clear();
            OfflineDataSource.Clear();
            try
            {
                // Only _offlineVehicles is touched inside the task, keeping the bound
                // ObservableCollection out of the worker thread.
                await Task.Run(() =>
                {
                    LoadOfflineVehicles();
                });
                // Skipped if the task throws. In that case the grid stays empty while
                // _offlineVehicles may keep a partial set until the next load clears it.
                OfflineDataSource.AddRange(_offlineVehicles);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the user just sees an empty list.
                CommonHelper.LogDebug(ex.Message);
            }
            finally
            {
                _isLoading = false;
                IsBusy = false;
            }
            // Runs after the finally block. For example, with 3 rows loaded the label reads the
            // export text followed by (3).
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({OfflineDataSource.Count})";
        }

        private void LoadOfflineVehicles()
        {
            // Read once per load and passed to every GetDevInfo call.
            int speedUnit = CommonHelper.GetAppSpeedUnit();

            // Row numbers start at 1 and rise in the order the filtered devices come from
            // DeviceManager, giving 1..n.
            int index = 1;
            List<DeviceModel> devices = new List<DeviceModel>();
            // Keeps devices whose IOnline is 0 and whose id is in _devIds. The fields set below
            // are written onto these new DeviceModel objects rather than onto the instances
            // DeviceManager holds.
            DeviceManager.Instance.Devices.Where(d => d.IOnline == 0 && _devIds.Contains(d.DevID)).ToList().ForEach(d =>
            {
                DeviceModel device = new DeviceModel();
                device.MemberClone(d);
                devices.Add(device);
            });

            devices.ForEach(device =>
            {
                // The generic status is looked up for every device, because the alarm text is
                // built from it even when the JT branch is taken.
                VehicleStateModel vehicleState = DeviceManager.Instance.GetStatus(device.DevID);

                string alarmInfo = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(vehicleState, device);

                if (device.IsJtDev)
                {
                    GetJtDevInfo(JtVehicleStateManager.Instance.GetStatus(device.DevID), device, alarmInfo);
                }
                else if (device.IsTboxDev())
                {
                    // The T-box branch takes alarm, location and time from ExtVehiGps. It leaves
                    // the GPS status empty and never sets Spd, so speed keeps whatever value was
                    // copied in.
                    device.AlarmInfo = device.ExtVehiGps.AlarmInfo;
                    device.GPSStatu = string.Empty;
                    device.Location = device.ExtVehiGps.LocationData;
                    device.TimeGPS = device.ExtVehiGps.DevTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    GetDevInfo(vehicleState, device, speedUnit, alarmInfo);
                }

                // Company falls back to the group name when VehicleCompany is null or empty. A row
                // is added even when the status lookups returned nothing.
                _offlineVehicles.Add(new StatisticsAlarmModel()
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
                    GpsStatus = device.GPSStatu,
                });
            });
        }

        private static void GetJtDevInfo(JtVehicleStateModel jtStatus, DeviceModel device, string alarmInfo)
        {
            // When there is no JT status, the device keeps its copied values.
            if (jtStatus != null)
            {
                // Without a valid GNSS fix, the localized "InValid" text replaces the location.
                device.Location = jtStatus.IsGnssValid ? jtStatus.Location : ResourceHelper.FindKey("InValid");
                device.TimeGPS = jtStatus.GpsTime;
                device.Spd = jtStatus.Spd;
                device.AlarmInfo = alarmInfo;
                device.LiCheng = jtStatus.Mileage;

                device.GPSStatu =VehicleStatusHelper.GetMonitorJtVehicleStatus(jtStatus, device);
                device.Remark = VehicleStatusHelper.GetMonitorJtVehicleOtherStatus(jtStatus,device);
            }
        }

        private static void GetDevInfo(VehicleStateModel vehicleState, DeviceModel device, int speedUnit, string alarmInfo)
        {
            if (vehicleState != null)
            {
                // Coordinates arrive scaled by a million. For example, 22543210 becomes 22.54321.
                // The invariant culture keeps a '.' decimal separator, so the comma joining
                // latitude and longitude below stays unambiguous.
                device.nWeiDu = Math.Round(vehicleState.Latitude / 1e6, 6).ToString(CultureInfo.InvariantCulture);
                device.nJingDu = Math.Round(vehicleState.Longitude / 1e6, 6).ToString(CultureInfo.InvariantCulture);
                // The location is written latitude first, as "lat,lng".
                device.Location = CommonHelper.IsValidGps(vehicleState) ? device.nWeiDu + "," + device.nJingDu : ResourceHelper.FindKey("InValid");
                device.TimeGPS = vehicleState.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
                device.Spd = CommonHelper.GetSpeedWithUnitAndDirection(vehicleState.Speed, speedUnit, vehicleState.Direction);
                device.YouLiang = vehicleState.YouLiang;
                // Mileage is converted with the same unit setting that is used for speed.
                device.LiCheng = CommonHelper.GetMileageWithUnit(vehicleState.LiCheng, speedUnit);
                device.AlarmInfo = alarmInfo;

                device.GPSStatu = VehicleStatusHelper.GetMonitorVehicleStatus(device, vehicleState);
                device.Remark = VehicleStatusHelper.GetMonitorVehicleOtherStatus(device, vehicleState, null);
            }
        }

        /// <summary>
        /// Nothing extra is released here. The loaded rows stay in memory until the next OnLoaded
        /// clears them.
        /// </summary>
        public override void OnUnloaded()
        {
            base.OnUnloaded();
        }
    }
}
