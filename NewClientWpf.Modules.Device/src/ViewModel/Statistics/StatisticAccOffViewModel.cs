/*
 * Lists the online devices, out of a given set of ids, that IsAccOff accepts, and lets the user
 * select a row, double-click it or export the list. OnLoaded runs LoadAccOffVehicles on a worker
 * thread. That method filters DeviceManager's devices, copies each match, fills the display fields
 * from either the JT state or the plain vehicle state, and buffers StatisticsAlarmModel rows in
 * _accOffVehicles. OnLoaded then moves the rows into AccOffDataSource and refreshes the export
 * count label. The row commands and export reach the rest of the program only through events on
 * the shared IEventAggregator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Model;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    public class StatisticAccOffViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Ids the caller wants reported; a device is listed only if its DevID is in this list, so
        /// an empty list yields no rows. The reference is stored as given.
        /// </summary>
        private readonly List<string> _devIds;
        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;
        private string _exportDesc;
        private bool _isLoading = false;
        /// <summary>
        /// Copied into every vehicle model that OnSelect and OnCheckDevice publish; defaults to an
        /// empty string.
        /// </summary>
        private string _identity;

        /// <summary>
        /// Buffer filled by LoadAccOffVehicles on the worker thread; OnLoaded copies it into
        /// AccOffDataSource only after the worker finishes, so the bound collection is not changed
        /// from the worker.
        /// </summary>
        private readonly List<StatisticsAlarmModel> _accOffVehicles = new List<StatisticsAlarmModel>();

        public StatisticAccOffViewModel(List<string> devIds, string identity = "")
        {
            _devIds = devIds;

            AccOffDataSource = new ObservableCollection<StatisticsAlarmModel>();
            // The collection was just created, so the label starts with a count of 0; OnLoaded
            // sets it again after each load.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({AccOffDataSource.Count})";
            InitCommand();
            // The commands only use _eventAggregator when they run, so resolving it after creating
            // them does not affect them.
            InitIoc();
            _identity = identity;
        }
        public string ExportDesc
        {
            get => _exportDesc;
            set => Set(() => ExportDesc, ref _exportDesc, value);
        }
        public ObservableCollection<StatisticsAlarmModel> AccOffDataSource { get; set; }

        public ICommand ExportCommand { get; private set; }
        /// <summary>
        /// Selection and double-click both receive the clicked row; both handlers ignore a null
        /// row.
        /// </summary>
        public ICommand SelectCommand { get; private set; }
        public ICommand MouseDoubleClickCommand { get; private set; }
        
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
        }

        /// <summary>
        /// Double-click handler: publishes CheckSearchVehicleEvent with the row's id and name and
        /// this view's identity.
        /// </summary>
        private void OnCheckDevice(StatisticsAlarmModel model)
        {
            if (model == null)
                return;
            var vehicle = new CheckedSearchVehicleModel();
            vehicle.Identity = _identity;
            vehicle.DevId = model.DevId;
            vehicle.DevName = model.DevName;
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Publish(vehicle);
        }

        /// <summary>
        /// Carries the same three values as OnCheckDevice, but as a SearchVehicleResultModel on
        /// SelectSearchVehicleEvent.
        /// </summary>
        private void OnSelect(StatisticsAlarmModel model)
        {
            if (model == null)
                return;

            var vehicle = new SearchVehicleResultModel();
            vehicle.Identity = _identity;
            vehicle.DevId = model.DevId;
            vehicle.DevName = model.DevName;

            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(vehicle);
        }

        /// <summary>
        /// An empty list shows the NoDataToExport tip and publishes nothing. The ten localized
        /// column headers match the row assignments below by position, so adding or reordering a
        /// column means changing both lists.
        /// </summary>
        private void OnExport()
        {
            if (!AccOffDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }
            DataTable dt = new DataTable(ResourceHelper.FindKey("StatisticsAccOffHeader"));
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
            // Rows keep AccOffDataSource order, and column 0 takes the Index assigned at load
            // time, not the loop counter.
            for (int i = 0; i < AccOffDataSource.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = AccOffDataSource[i].Index;
                row[1] = AccOffDataSource[i].DevName;
                row[2] = AccOffDataSource[i].Company;
                row[3] = AccOffDataSource[i].GroupName;
                row[4] = AccOffDataSource[i].GpsTime;
                row[5] = AccOffDataSource[i].Location;
                row[6] = AccOffDataSource[i].Spd;
                row[7] = AccOffDataSource[i].AlarmInfo;
                row[8] = AccOffDataSource[i].GpsStatus;
                row[9] = AccOffDataSource[i].Remark;
                dt.Rows.Add(row);
            }

            // The file name is the localized table name, an underscore, then the local time as 14
            // digits covering year through second.
            var data = new ExportModel
            {
                FileName = dt.TableName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"),
                Data = dt
            };

            // Writing the file is left to the subscribers of ExportDataEvent.
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(data);
        }
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
        /// <summary>
        /// async void so the base override can start it; _isLoading drops a second call made while
        /// a load is running, and it is cleared when the load ends, whether or not it succeeds.
        /// </summary>
        public override async void OnLoaded()
        {
            if (_isLoading)
                return;
            _isLoading = true;
            IsBusy = true;
            // Both lists are emptied before loading, so a reload replaces the rows instead of
            // appending to them.
            _accOffVehicles.Clear();
            AccOffDataSource.Clear();

            try
            {
                await Task.Run(() =>
                {
                    LoadAccOffVehicles();
                });

                // Reached only if the worker finished without throwing; after a failure the
                // collection stays empty and the label below shows 0.
                AccOffDataSource.AddRange(_accOffVehicles);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug(ex.Message);
            }
            finally
            {
                _isLoading = false;
                IsBusy = false;
            }
            // Placed after the try, so it runs after both a success and a logged failure.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({AccOffDataSource.Count})";
        }

        /// <summary>
        /// Keeps devices with IOnline equal to 1 whose id is in _devIds and that IsAccOff accepts.
        /// It then works on new DeviceModel instances filled by MemberClone, so the display fields
        /// written below go to these instances rather than to the objects in
        /// DeviceManager.Instance.Devices.
        /// </summary>
        private void LoadAccOffVehicles()
        {
            var speedUnit = CommonHelper.GetAppSpeedUnit();
            var i = 1;
            var devices = new List<DeviceModel>();
            DeviceManager.Instance.Devices.Where(d => d.IOnline == 1 && _devIds.Contains(d.DevID) && IsAccOff(d.DevID, d.IsJtDev)).ToList().ForEach((d) =>
            {
                var deviceCopy = new DeviceModel();
                deviceCopy.MemberClone(d);
                devices.Add(deviceCopy);
            });
            devices.ForEach(device =>
            {
                // T-box devices pass the filter but are dropped here. Because i advances only when
                // a row is added, numbering has no gaps: devices A (T-box), B and C give B index 1
                // and C index 2.
                if (device.IsTboxDev()) return;
                var vehicleState = DeviceManager.Instance.GetStatus(device.DevID);
                var jtVehicleState = JtVehicleStateManager.Instance.GetStatus(device.DevID);
                // Computed from the plain vehicle state even for JT devices, and used by both
                // branches.
                var alarmDesct = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(vehicleState,device);

                if (device.IsJtDev)
                {

                    // If the JT state is gone by this second lookup, no fields are set, but the
                    // row is still added from the copy's cloned values.
                    if (jtVehicleState != null)
                    {
                        device.Location = jtVehicleState.IsGnssValid ? jtVehicleState.Location : ResourceHelper.FindKey("InValid");
                        device.TimeGPS = jtVehicleState.GpsTime;
                        device.Spd = jtVehicleState.Spd;
                        device.AlarmInfo = alarmDesct;
                        device.LiCheng = jtVehicleState.Mileage;
                        device.GPSStatu = VehicleStatusHelper.GetMonitorJtVehicleStatus(jtVehicleState, device);
                        device.Remark = VehicleStatusHelper.GetMonitorJtVehicleOtherStatus(jtVehicleState,device);
                    }
                }
                else
                {
                    // GetDevInfo also leaves the copy as cloned when vehicleState is null.
                    GetDevInfo(vehicleState, device, speedUnit, alarmDesct);
                }

                // Company falls back to the group name when VehicleCompany is null or empty;
                // GroupName is null when GetGroup finds no group.
                _accOffVehicles.Add(new StatisticsAlarmModel
                {
                    Index = i++,
                    DevId = device.DevID,
                    DevName = device.DevName,
                    Company = string.IsNullOrEmpty(device.VehicleCompany) ?DeviceManager.Instance.GetGroup(device.nGroup)?.Name : device.VehicleCompany,
                    GroupName =DeviceManager.Instance.GetGroup(device.nGroup)?.Name,
                    GpsTime = device.TimeGPS,
                    Location = device.Location,
                    Spd = device.Spd,
                    Remark = device.Remark,
                    AlarmInfo = device.AlarmInfo,
                    GpsStatus = device.GPSStatu
                });
            });
        }
        /// <summary>
        /// Fills a non-JT device copy from its vehicle state. Coordinates arrive scaled by 1000000:
        /// a Latitude of 22543210 becomes 22.54321 after the division and rounding to 6 places,
        /// written with a dot separator through InvariantCulture. Location is "lat,lon" when
        /// CommonHelper.IsValidGps passes, otherwise the localized InValid text.
        /// </summary>
        private static void GetDevInfo(VehicleStateModel vehicleState, DeviceModel device, int speedUnit, string alarmInfo)
        {
            if (vehicleState != null)
            {
                device.nWeiDu = (Math.Round((double)vehicleState.Latitude / 1000000, 6)).ToString(CultureInfo.InvariantCulture);
                device.nJingDu = (Math.Round((double)vehicleState.Longitude / 1000000, 6)).ToString(CultureInfo.InvariantCulture);
                device.Location = CommonHelper.IsValidGps(vehicleState) ? device.nWeiDu + "," + device.nJingDu : ResourceHelper.FindKey("InValid");
                // The GPS time becomes text with a 24-hour clock.
                device.TimeGPS = vehicleState.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
                device.Spd = CommonHelper.GetSpeedWithUnitAndDirection(vehicleState.Speed, speedUnit, vehicleState.Direction);
                device.YouLiang = vehicleState.YouLiang;
                device.LiCheng = CommonHelper.GetMileageWithUnit(vehicleState.LiCheng, speedUnit);
                device.AlarmInfo = alarmInfo;
                device.GPSStatu = VehicleStatusHelper.GetMonitorVehicleStatus(device,vehicleState);
                device.Remark = VehicleStatusHelper.GetMonitorVehicleOtherStatus(device,vehicleState,null);
            }
        }
        /// <summary>
        /// For JT devices the result is just VehicleFlag == 4. Other devices need a state that
        /// passes RegetValidStatus. SleepState 1 with AccSattus 1 and nParkTime over 180 (for
        /// example 181) gives false, SleepState 1 with AccSattus 0 gives true, and any other case
        /// gives false. A missing state gives false for both kinds.
        /// </summary>
        private bool IsAccOff(string devId,bool isJtDev)
        {
            if (isJtDev)
            {
                var jtState = JtVehicleStateManager.Instance.GetStatus(devId);
                if (jtState == null) return false;
                return jtState.VehicleFlag == 4;
            }
            var Gps = DeviceManager.Instance.GetStatus(devId);

            if (Gps == null)
                return false;
            if (RegetValidStatus(Gps))
            {
                if (Gps.SleepState == 1 && Gps.AccSattus == 1 && Gps.nParkTime > 180)
                {
                    return false;
                }

                if (Gps.SleepState == 1 && Gps.AccSattus == 0)
                {
                    return true;
                }
            }
            return false;
        }
        private bool RegetValidStatus(VehicleStateModel Gps)
        {
            // True only when IsValidGPS passes and bit 18 of uiStatus[1] is clear; shifting right
            // by 18 and taking the value mod 2 reads that single bit.
            return IsValidGPS(Gps) && (Gps.uiStatus[1] >> 18) % 2 == 0;
        }
        private bool IsValidGPS(VehicleStateModel gps)
        {
            // Valid means bit 0 of uiStatus[0] is set and neither coordinate is exactly 0.
            return ((gps.uiStatus[0] & 0x1) == (uint)0x1) && gps.Longitude != 0 && gps.Latitude != 0;
        }
        /// <summary>
        /// Only delegates to the base class; nothing loaded here is released.
        /// </summary>
        public override void OnUnloaded()
        {
            base.OnUnloaded();
        }
    }
}
