using CommonServiceLocator;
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
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    /// <summary>
    /// Lost vehicles: offline vehicles whose last position is older than the DevLostTime setting
    /// (hours, 72 by default), the same rule the status bar counts them by.
    /// </summary>
    public class StatisticLostViewModel : BaseDialogViewModel
    {
        private readonly List<string> _devIds;
        private readonly List<StatisticsAlarmModel> _lostVehicles = new List<StatisticsAlarmModel>();
        private readonly string _identity;
        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;
        private string _exportDesc;
        private bool _isLoading;

        public StatisticLostViewModel(List<string> devIds, string identity = "")
        {
            _devIds = devIds;
            _identity = identity;
            LostDataSource = new ObservableCollection<StatisticsAlarmModel>();
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({LostDataSource.Count})";
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            ExportCommand = new DelegateCommand(OnExport);
            SelectCommand = new DelegateCommand<StatisticsAlarmModel>(OnSelect);
            MouseDoubleClickCommand = new DelegateCommand<StatisticsAlarmModel>(OnCheckDevice);
        }

        public ObservableCollection<StatisticsAlarmModel> LostDataSource { get; set; }
        public ICommand ExportCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }
        public ICommand MouseDoubleClickCommand { get; private set; }

        public string ExportDesc
        {
            get => _exportDesc;
            set => Set(() => ExportDesc, ref _exportDesc, value);
        }

        private void OnCheckDevice(StatisticsAlarmModel model)
        {
            if (model == null) return;
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Publish(new CheckedSearchVehicleModel
            {
                Identity = _identity,
                DevId = model.DevId,
                DevName = model.DevName
            });
        }

        private void OnSelect(StatisticsAlarmModel model)
        {
            if (model == null) return;
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(new SearchVehicleResultModel
            {
                Identity = _identity,
                DevId = model.DevId,
                DevName = model.DevName
            });
        }

        private void OnExport()
        {
            if (!LostDataSource.Any())
            {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("NoDataToExport") });
                return;
            }
            var dt = new DataTable(ResourceHelper.FindKey("StatisticsLostHeader"));
            dt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("StatisticsIndexColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsDevNameColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsCompanyColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsGroupColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsGpsTimeColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsLocationColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsStatusColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsOtherColHeader"))
            });
            foreach (var v in LostDataSource)
            {
                dt.Rows.Add(v.Index, v.DevName, v.Company, v.GroupName, v.GpsTime, v.Location, v.GpsStatus, v.Remark);
            }
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(new ExportModel { FileName = $"{dt.TableName}_{DateTime.Now:yyyyMMddHHmmss}", Data = dt });
        }

        public override async void OnLoaded()
        {
            if (_isLoading) return;
            _isLoading = true;
            IsBusy = true;
            _lostVehicles.Clear();
            LostDataSource.Clear();
            int hours;
            int.TryParse(_appSettingService.GetAppSetting("CONFIG", "DevLostTime", "72"), out hours);
            try
            {
                await Task.Run(() => LoadLostVehicles(hours));
                LostDataSource.AddRange(_lostVehicles);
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
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({LostDataSource.Count})";
        }

        private void LoadLostVehicles(int hours)
        {
            var index = 1;
            var devices = DeviceManager.Instance.Devices.Where(d => d.IOnline == 0 && _devIds.Contains(d.DevID)).ToList();
            foreach (var d in devices)
            {
                var device = new DeviceModel();
                device.MemberClone(d);
                if (!FillLostDevice(device, hours)) continue;
                var group = DeviceManager.Instance.GetGroup(device.nGroup)?.Name;
                _lostVehicles.Add(new StatisticsAlarmModel
                {
                    Index = index++,
                    DevId = device.DevID,
                    DevName = device.DevName,
                    Company = string.IsNullOrEmpty(device.VehicleCompany) ? group : device.VehicleCompany,
                    GroupName = group,
                    GpsTime = device.TimeGPS,
                    Location = device.Location,
                    Remark = device.Remark,
                    GpsStatus = device.GPSStatu
                });
            }
        }

        /// <summary>
        /// Whether the device's last position (JT state, T-BOX data or GPS state by device kind) is
        /// older than the hours; a lost device gets that time, place and status to list.
        /// </summary>
        private static bool FillLostDevice(DeviceModel device, int hours)
        {
            if (device.IsJtDev)
            {
                var jt = JtVehicleStateManager.Instance.GetStatus(device.DevID);
                if (jt == null || !CommonHelper.IsLost(Convert.ToDateTime(jt.GpsTime), hours)) return false;
                device.TimeGPS = jt.GpsTime;
                device.Location = jt.IsGnssValid ? jt.Location : ResourceHelper.FindKey("InValid");
                device.GPSStatu = VehicleStatusHelper.GetMonitorJtVehicleStatus(jt, device);
                device.Remark = VehicleStatusHelper.GetMonitorJtVehicleOtherStatus(jt, device);
                return true;
            }
            if (device.IsTboxDev())
            {
                if (!CommonHelper.IsLost(device.ExtVehiGps.DevTime, hours)) return false;
                device.TimeGPS = device.ExtVehiGps.DevTime.ToString("yyyy-MM-dd HH:mm:ss");
                device.Location = device.ExtVehiGps.LocationData;
                device.GPSStatu = string.Empty;
                return true;
            }
            var state = DeviceManager.Instance.GetStatus(device.DevID);
            if (state == null || !CommonHelper.IsLost(state.GpsTime, hours)) return false;
            device.TimeGPS = state.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
            device.Location = CommonHelper.IsValidGps(state)
                ? Math.Round(state.Latitude / 1e6, 6).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(state.Longitude / 1e6, 6).ToString(CultureInfo.InvariantCulture)
                : ResourceHelper.FindKey("InValid");
            device.GPSStatu = VehicleStatusHelper.GetMonitorVehicleStatus(device, state);
            device.Remark = VehicleStatusHelper.GetMonitorVehicleOtherStatus(device, state, null);
            return true;
        }
    }
}
