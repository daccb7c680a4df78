/*
 * Builds a dialog listing the online devices, among the given ids, that currently report video
 * loss, and lets the user export the list or select or double-click a row. OnLoaded clears state
 * and runs LoadVideoLostVehicles on a worker thread, which fills a private list. After the await
 * it copies that list into the bound collection and refreshes the export label's count. Each
 * device is cloned and its display fields are written on the clone, not on the DeviceManager
 * entry. Video loss is found through an alarm lookup for JT devices and through per-channel status
 * bits for other devices, and T-box devices are left out. Exports, tips and row actions are all
 * published through the event aggregator.
 */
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
    public class StatisticVideoLostViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// The list passed in is kept by reference and used only as a filter. Contains makes it a
        /// linear search for each device.
        /// </summary>
        private readonly List<string> _devIds;
        /// <summary>
        /// Worker-thread buffer. Only after the task finishes is it copied into
        /// VideoLostDataSource, so the bound collection is never changed from the worker thread.
        /// </summary>
        private readonly List<StatisticsAlarmModel> _videoLostVehicles = new List<StatisticsAlarmModel>();
        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;
        private string _exportDesc;
        private bool _isLoading;
        /// <summary>
        /// Copied into every model published by OnSelect and OnCheckDevice. It defaults to an empty
        /// string.
        /// </summary>
        private string _identity;

        public StatisticVideoLostViewModel(List<string> devIds, string identity="")
        {
            _devIds = devIds;
            VideoLostDataSource = new ObservableCollection<StatisticsAlarmModel>();
            // The count is always 0 at this point. OnLoaded rewrites the label once data is in.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({VideoLostDataSource.Count})";
            InitCommand();
            // The commands are created first, but their handlers need _eventAggregator, so this
            // must run before any command can execute.
            InitIoc();
            _identity = identity;
        }

        public string ExportDesc
        {
            get => _exportDesc;
            set => Set(() => ExportDesc, ref _exportDesc, value);
        }

        public ObservableCollection<StatisticsAlarmModel> VideoLostDataSource { get; set; }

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

        /// <summary>
        /// Double-click publishes CheckSearchVehicleEvent. A null row, such as a click outside any
        /// item, is ignored.
        /// </summary>
        private void OnCheckDevice(StatisticsAlarmModel model)
        {
            if (model == null)
            {
                return;
            }

            var vehicle = new CheckedSearchVehicleModel() {Identity = _identity, DevId = model.DevId, DevName = model.DevName };
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Publish(vehicle);
        }

        /// <summary>
        /// Differs from OnCheckDevice only in the event published and the model type.
        /// </summary>
        private void OnSelect(StatisticsAlarmModel model)
        {
            if (model == null)
            {
                return;
            }

            var vehicle = new SearchVehicleResultModel() { Identity = _identity, DevId = model.DevId, DevName = model.DevName };
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Publish(vehicle);
        }

        private void OnExport()
        {
            // With no rows, a tip is shown and no empty table is exported.
            if (!VideoLostDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            // The table name comes from a resource and also becomes the file name prefix below.
            var dt = new DataTable(ResourceHelper.FindKey("StatisticsVideoLostHeader"));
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

            // Cell indexes 0 to 9 must follow the header order given to AddRange. Reordering one
            // without the other would put values under the wrong headers.
            for (var i = 0; i < VideoLostDataSource.Count; i++)
            {
                var dr = dt.NewRow();
                dr[0] = VideoLostDataSource[i].Index;
                dr[1] = VideoLostDataSource[i].DevName;
                dr[2] = VideoLostDataSource[i].Company;
                dr[3] = VideoLostDataSource[i].GroupName;
                dr[4] = VideoLostDataSource[i].GpsTime;
                dr[5] = VideoLostDataSource[i].Location;
                dr[6] = VideoLostDataSource[i].Spd;
                dr[7] = VideoLostDataSource[i].AlarmInfo;
                dr[8] = VideoLostDataSource[i].GpsStatus;
                dr[9] = VideoLostDataSource[i].Remark;
                dt.Rows.Add(dr);
            }

            // The timestamp has second precision (yyyyMMddHHmmss), so two exports in the same
            // second get the same name.
            var exportModel = new ExportModel()
            {
                FileName = $"{dt.TableName}_{DateTime.Now:yyyyMMddHHmmss}",
                Data = dt
            };

            // Writing the file is left to whatever subscribes to ExportDataEvent.
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        /// <summary>
        /// A second load is ignored while one is still running. The flag is cleared here when the
        /// load ends, whether or not it succeeds.
        /// </summary>
        public override async void OnLoaded()
        {
            if (_isLoading)
            {
                return;
            }

            _isLoading = true;
            IsBusy = true;
            // Both lists are cleared before the task starts, so a reload never appends to earlier
            // rows.
            _videoLostVehicles.Clear();
            VideoLostDataSource.Clear();

            try
            {
                // An exception inside the task is rethrown here and logged by the catch. The grid
                // then stays empty.
                await Task.Run(() => { LoadVideoLostVehicles(); });

                VideoLostDataSource.AddRange(_videoLostVehicles);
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
            // Runs after the finally block even when loading failed, so the label shows 0 in that
            // case.
            ExportDesc = $"{ResourceHelper.FindKey("Export")}({VideoLostDataSource.Count})";
        }

        private void LoadVideoLostVehicles()
        {
            var speedUnit = CommonHelper.GetAppSpeedUnit();
            // Incremented only when a row is added, so indexes run 1, 2, 3 over video-lost devices
            // with no gaps.
            var i = 1;
            var devices = new List<DeviceModel>();
            // ToList takes a snapshot of the matching devices before cloning. Only devices with
            // IOnline equal to 1 are considered.
            DeviceManager.Instance.Devices.Where(d => d.IOnline == 1 && _devIds.Contains(d.DevID)).ToList()
                .ForEach(d =>
                {
                    var dev = new DeviceModel();
                    dev.MemberClone(d);
                    devices.Add(dev);
                });
            devices.ForEach(device =>
            {
                if (!IsVideoLost(device)) return;

                var vehicleState = DeviceManager.Instance.GetStatus(device.DevID);
                var jtVehicleState = JtVehicleStateManager.Instance.GetStatus(device.DevID);
                var alarmInfo = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(vehicleState, device);
                // A JT device with no JT state is still listed if it reports video loss, but it
                // keeps the cloned values for location, time and the other fields.
                if (device.IsJtDev)
                {
                    if (jtVehicleState != null)
                    {
                        device.Location = jtVehicleState.IsGnssValid
                            ? jtVehicleState.Location
                            : ResourceHelper.FindKey("InValid");
                        device.TimeGPS = jtVehicleState.GpsTime;
                        device.Spd = jtVehicleState.Spd;
                        device.AlarmInfo = alarmInfo;
                        device.LiCheng = jtVehicleState.Mileage;
                        device.GPSStatu = VehicleStatusHelper.GetMonitorJtVehicleStatus(jtVehicleState, device);
                        device.Remark = VehicleStatusHelper.GetMonitorJtVehicleOtherStatus(jtVehicleState, device);
                    }
                }
                else
                {
                    GetDevInfo(vehicleState, device, speedUnit, alarmInfo);
                }

                _videoLostVehicles.Add(new StatisticsAlarmModel()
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
                    AlarmInfo = device.AlarmInfo,
                    GpsStatus = device.GPSStatu
                });
            });
        }

        /// <summary>
        /// Does nothing when vehicleState is null, so the clone's own fields are shown. Coordinates
        /// are stored in millionths of a degree. For example, a latitude of 22543096 becomes
        /// 22.543096. The invariant culture keeps the decimal point as '.' on any locale, so the
        /// comma between latitude and longitude is unambiguous.
        /// </summary>
        private static void GetDevInfo(VehicleStateModel vehicleState, DeviceModel device, int speedUnit,
            string alarmInfo)
        {
            if (vehicleState != null)
            {
                device.nWeiDu = Math.Round(vehicleState.Latitude / 1000000.0, 6).ToString(CultureInfo.InvariantCulture);
                device.nJingDu = Math.Round(vehicleState.Longitude / 1000000.0, 6).ToString(CultureInfo.InvariantCulture);
                device.Location = CommonHelper.IsValidGps(vehicleState)
                    ? $"{device.nWeiDu},{device.nJingDu}"
                    : ResourceHelper.FindKey("InValid");
                device.TimeGPS = vehicleState.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
                device.Spd = CommonHelper.GetSpeedWithUnitAndDirection(vehicleState.Speed, speedUnit,
                    vehicleState.Direction);
                device.YouLiang = vehicleState.YouLiang;
                device.AlarmInfo = alarmInfo;
                device.LiCheng = CommonHelper.GetMileageWithUnit(vehicleState.LiCheng, speedUnit);
                device.GPSStatu = VehicleStatusHelper.GetMonitorVehicleStatus(device, vehicleState);
                device.Remark = VehicleStatusHelper.GetMonitorVehicleOtherStatus(device, vehicleState, null);
            }
        }

        private bool IsVideoLost(DeviceModel vehicle)
        {
            // For JT devices, any non-empty alarm text for the VideoLose type counts as video
            // loss.
            if (vehicle.IsJtDev)
                return
                    !string.IsNullOrEmpty(DeviceAlarmManager.Instance.GetJtVehicleAlarmInfoByType(vehicle.DevID,
                        ((int)VehicleAlarmType.VideoLose).ToString(), vehicle.IsJtDev));
            if (vehicle.IsTboxDev()) return false;

            var status = DeviceManager.Instance.GetStatus(vehicle.DevID);
            // A device with no status entry is treated as not lost.
            if (status == null) return false;

            // Only the third status word is checked for video loss. GetVideoLostStatus tests one
            // bit of it per channel.
            var uiStatus = status.uiStatus[2];
            var strStatus = string.Empty;
            GetVideoLostStatus(vehicle, uiStatus, ref strStatus);

            return !string.IsNullOrEmpty(strStatus);
        }

        /// <summary>
        /// Appends the name of each enabled channel whose bit BitHelper.BitGet reports as 1.
        /// Callers only test whether the result is empty. The channel count is capped at 8, so a
        /// device with 12 channels has only indexes 0 to 7 checked.
        /// </summary>
        private void GetVideoLostStatus(DeviceModel vehicle, uint status, ref string strStatus)
        {
            var channelNum = vehicle.ChannelNum > 8 ? 8 : vehicle.ChannelNum;

            for (var i = 0; i < channelNum; i++)
            {
                if (!vehicle.ChannelEnable.ChannelEnable(i)) continue;

                if (BitHelper.BitGet(i, (int)status) == 1)
                {
                    strStatus += vehicle.Channels[i];
                }
            }
        }

        /// <summary>
        /// Only the base behaviour runs. The loaded lists and the _isLoading flag are left as they
        /// are.
        /// </summary>
        public override void OnUnloaded()
        {
            base.OnUnloaded();
        }
    }
}
