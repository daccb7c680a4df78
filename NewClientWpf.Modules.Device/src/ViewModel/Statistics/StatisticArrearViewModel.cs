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
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    /// <summary>
    /// 欠费统计
    /// </summary>
    public class StatisticArrearViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Filled on a worker thread by LoadArrearVehicles and copied into ArrearDataSource
        /// afterwards on the UI thread. It reuses the alarm row model, filling only the index,
        /// name, company, group and remark fields.
        /// </summary>
        private readonly List<StatisticsAlarmModel> _arrearVehicles = new List<StatisticsAlarmModel>();

        private readonly List<string> _devIds;
        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;
        private string _exportDesc;
        private bool _isLoading;
        private string _identity;

        public StatisticArrearViewModel(List<string> devIds, string identity = "")
        {
            // The list is kept by reference; later changes by the caller apply to the next load.
            _devIds = devIds;
            ArrearDataSource = new ObservableCollection<StatisticsAlarmModel>();
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({ArrearDataSource.Count})";
            InitCommand();
            InitIoc();
            _identity = identity;
        }

        public string ExportDesc
        {
            get => _exportDesc;
            set => Set(() => ExportDesc, ref _exportDesc, value);
        }

        public ObservableCollection<StatisticsAlarmModel> ArrearDataSource { get; set; }
        public ICommand ExportCommand { get; private set; }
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

        private void OnCheckDevice(StatisticsAlarmModel model)
        {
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
            // An empty list shows a tip and exports nothing.
            if (!ArrearDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            var table = new DataTable(ResourceHelper.FindKey("StatisticsArrearHeader"));
            table.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("StatisticsIndexColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsDevNameColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsCompanyColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsGroupColHeader")),
                new DataColumn(ResourceHelper.FindKey("StatisticsOtherColHeader"))
            });
            // Cell order must match the five columns above, since cells are set by position.
            for (int i = 0; i < ArrearDataSource.Count; i++)
            {
                var row = table.NewRow();
                row[0] = ArrearDataSource[i].Index;
                row[1] = ArrearDataSource[i].DevName;
                row[2] = ArrearDataSource[i].Company;
                row[3] = ArrearDataSource[i].GroupName;
                row[4] = ArrearDataSource[i].Remark;
                table.Rows.Add(row);
            }

            var entity = new ExportModel { FileName = table.TableName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"), Data = table };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(entity);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        public override async void OnLoaded()
        {
            // Blocks a second concurrent load; the flag is reset when the load ends, whether or
            // not it succeeds.
            if (_isLoading) return;
            _isLoading = true;
            IsBusy = true;
            _arrearVehicles.Clear();
            ArrearDataSource.Clear();
            try
            {
                await Task.Run(() =>
                {
                    LoadArrearVehicles();
                });
                // Runs on the UI thread after the await completes.
                ArrearDataSource.AddRange(_arrearVehicles);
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
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({ArrearDataSource.Count})";
        }

        private void LoadArrearVehicles()
        {
            var index = 1;
            var devices = new List<DeviceModel>();
            var speedUnit = CommonHelper.GetAppSpeedUnit();
            // Unlike the alarm list, offline devices are included; only the chosen ids that are
            // overdue are kept.
            DeviceManager.Instance.Devices.
                Where(d => _devIds.Contains(d.DevID) && IsArrear(d)).
                ToList().ForEach(d =>
            {
                var model = new DeviceModel();
                model.MemberClone(d);
                devices.Add(model);
            });
            devices.ForEach(device =>
            {
                _arrearVehicles.Add(new StatisticsAlarmModel
                {
                    Index = index++,
                    DevId = device.DevID,
                    DevName = device.DevName,
                    Company = string.IsNullOrEmpty(device.VehicleCompany) ? DeviceManager.Instance.GetGroup(device.nGroup)?.Name : device.VehicleCompany,
                    GroupName = DeviceManager.Instance.GetGroup(device.nGroup)?.Name,
                    Remark = VehicleStatusHelper.GetArrearAlarm(device)
                });
            });
        }

        private static void GetJtDevInfo(JtVehicleStateModel jtStatus, DeviceModel device, string alarmInfo)
        {
            if (jtStatus != null)
            {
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
                device.nWeiDu = Math.Round(vehicleState.Latitude / 1000000.0, 6)
                        .ToString(CultureInfo.InvariantCulture);
                device.nJingDu = Math.Round(vehicleState.Longitude / 1000000.0, 6)
                    .ToString(CultureInfo.InvariantCulture);
                device.Location = CommonHelper.IsValidGps(vehicleState)
                    ? device.nWeiDu + "," + device.nJingDu
                    : ResourceHelper.FindKey("InValid");
                device.TimeGPS = vehicleState.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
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

        /// <summary>
        /// A device counts as overdue only when payment is enabled (PayEnable == 1) and the current
        /// local time is past its due time.
        /// </summary>
        private bool IsArrear(DeviceModel device)
        {
            if (device.PayEnable == 1)
            {
                var time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // A due_date of 0 means none is set. The due time is then derived as start +
                // period months + grace days. For example, a start of 1 Jan, with cPayPeriod 12
                // and cPayDelayDay 5, gives 6 Jan of the next year.
                if (device.due_date == 0)
                {
                    time = time.AddSeconds(device.uiPayBegin).ToLocalTime().AddMonths(device.cPayPeriod)
                        .AddDays(device.cPayDelayDay);
                }
                else
                {
                    // due_date and uiPayBegin are Unix seconds in UTC, converted to local time
                    // before being compared with DateTime.Now.
                    time = time.AddSeconds(device.due_date).ToLocalTime();
                }
                return DateTime.Now > time;
            }
            return false;
        }
    }
}
