/*
 * Keeps the name/value rows that describe one vehicle on the status panel. The constructor fills
 * placeholder rows and then subscribes to three Prism events. ShowVehicleStatusEvent, handled on a
 * background thread, copies GPS time, location and speed from one of two status managers into the
 * device model, rebuilds the rows and then publishes SetMonitorVehicleEvent with the device id.
 * RefreshPTZVehicleStatusEvent rebuilds the rows directly. DevInfoChangedEvent copies edited
 * fields onto the cached device and then rebuilds. Every rebuild clears and refills the collection
 * inside a DispatcherHelper UI callback.
 */
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// 车辆状态视图的ViewModel
    /// </summary>
    [Export]
    public class VehicleStatusViewModel : ObservableBase
    {
        /// <summary>
        /// 系统配置服务
        /// </summary>
        private readonly IAppSettingService _appSettingService;

        /// <summary>
        /// 事件聚合器
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventAggregator">事件聚合器</param>
        /// <param name="appSettingService">系统配置服务</param>
        [ImportingConstructor]
        public VehicleStatusViewModel(IEventAggregator eventAggregator, IAppSettingService appSettingService)
        {
            this._eventAggregator = eventAggregator;
            this._appSettingService = appSettingService;
            // The collection must exist before LoadDefault adds to it and before any subscribed
            // handler can reach RefreshVehicleStatus, so this step stays ahead of both calls.
            this.VehicleStatusDataSource = new ObservableCollection<KeyValueModel>();
            this.LoadDefault();
            this.Subscribe();
        }

        /// <summary>
        /// 车辆状态列表数据源
        /// </summary>
        public ObservableCollection<KeyValueModel> VehicleStatusDataSource { get; set; }

        /// <summary>
        /// 订阅事件
        /// </summary>
        private void Subscribe()
        {
            //监控时显示车辆详细状态
            this._eventAggregator.GetEvent<ShowVehicleStatusEvent>().Subscribe(vehicle =>
            {
                // Status comes from two sources: DeviceManager for non-JT devices and
                // JtVehicleStateManager for JT devices. The first source gives a DateTime GPS time
                // and a position tuple, while the second gives ready-made strings.
                if (!vehicle.IsJtDev)
                {
                    var vehicleInfo = DeviceManager.Instance.GetStatus(vehicle.DevID);
                    if (!(vehicleInfo is null))
                    {
                        // The tuple's two items fill the same argument slots of GetVehicleLocation
                        // that Latitude and Longitude fill in the JT branch below.
                        var posInfo = VehicleStatusHelper.GetIvmsVehiclePos(vehicleInfo);
                        
                        // Formats the time as year-month-day with 24-hour hours, minutes and
                        // seconds, so it matches the string the JT branch receives.
                        vehicle.TimeGPS = vehicleInfo.GpsTime.ToString("yyyy-MM-dd HH:mm:ss");
                        vehicle.Location = VehicleLocateManager.Instance.GetVehicleLocation(vehicle.nID, posInfo.Item1, posInfo.Item2);
                        vehicle.Spd = CommonHelper.GetSpeedWithUnitAndDirection(vehicleInfo.Speed, vehicleInfo.Direction);
                    }
                }
                else
                {
                    var vehicleInfo = JtVehicleStateManager.Instance.GetStatus(vehicle.DevID);
                    if (!(vehicleInfo is null))
                    {
                        vehicle.TimeGPS = vehicleInfo.GpsTime;
                        vehicle.Location = VehicleLocateManager.Instance.GetVehicleLocation(vehicle.nID, vehicleInfo.Latitude, vehicleInfo.Longitude);
                        // A null speed becomes an empty string, so the speed row shows blank
                        // rather than null.
                        vehicle.Spd = vehicleInfo.Spd ?? "";
                    }
                }

                // If no status was found, the model keeps its earlier time, location and speed,
                // but the rows are still rebuilt and the monitor event is still published.
                this.RefreshVehicleStatus(vehicle);
                // The true passed as the third Subscribe argument is Prism's
                // keepSubscriberReferenceAlive, so the aggregator holds this handler strongly.
                this._eventAggregator.GetEvent<SetMonitorVehicleEvent>().Publish(vehicle.DevID);
            }, ThreadOption.BackgroundThread, true);

            //云台控制界面回显车辆信息
            this._eventAggregator.GetEvent<RefreshPTZVehicleStatusEvent>().Subscribe(this.RefreshVehicleStatus, ThreadOption.UIThread, true);

            // Without the keepSubscriberReferenceAlive flag, Prism holds this subscription weakly.
            // Devices that DeviceManager does not know are ignored.
            this._eventAggregator.GetEvent<DevInfoChangedEvent>().Subscribe(info =>
            {
                var devInfo = DeviceManager.Instance.GetDevice(info.DevId);
                if (devInfo is null)
                {
                    return;
                }

                // The edited values are written onto the DeviceModel instance returned by
                // DeviceManager.GetDevice, not onto the event payload.
                devInfo.DevName = info.DevName;
                devInfo.DevType = info.DevType;
                devInfo.VehicleCompany = info.VehiCompany;
                devInfo.nGroup = info.GroupId;
                devInfo.PayEnable = info.PayEnable;
                devInfo.cPayMonth = info.PayMonth;
                devInfo.cPayDelayDay = info.PayDelayDay;
                devInfo.cPayMonth = info.PayMonth;
                devInfo.cPayPeriod = info.PayPeriod;
                devInfo.uiPayBegin = info.PayBegin;
                devInfo.due_date = info.Due_date;
                devInfo.PeripheralProtocol = info.PeripheralProtocol;

                // The panel is rebuilt for the edited device even if a different vehicle was on
                // display before.
                this.RefreshVehicleStatus(devInfo);
            }, ThreadOption.UIThread);
        }

        /// <summary>
        /// 刷新车辆状态
        /// </summary>
        private void RefreshVehicleStatus(DeviceModel vehicle)
        {
            // The ShowVehicleStatusEvent handler runs on a background thread, so the bound
            // collection is changed only inside this UI dispatch. The order of the Add calls below
            // is the row order the view shows.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    this.VehicleStatusDataSource.Clear();
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevType"), Value = this.GetDevType(vehicle.DevType, vehicle.ProtocolType) });
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevName"), Value = vehicle.DevName });
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevId"), Value = vehicle.DevID });
                    // When LoadOwl returns true, it has already added SIM, ICCID, satellite count
                    // and HDOP rows. Otherwise, satellite count and HDOP are added only when a
                    // status exists and HasHodp is set, so these two rows never appear twice.
                    if (!this.LoadOwl(vehicle))
                    {
                        var vState = DeviceManager.Instance.GetStatus(vehicle.DevID);
                        if (!(vState is null) && vState.HasHodp)
                        {
                            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Owl_GpsSatelliteNum"), Value = vState.GnssSatelliteCount.ToString() });
                            // F2 prints two decimals, so an HDOP of 0.8 shows as "0.80".
                            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Owl_Hdop"), Value = $"{ vState.GnssHdop:F2}" });
                        }
                    }
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevCompany"), Value = vehicle.VehicleCompany });
                    // The group name is found by matching the group's nID to the vehicle's nGroup.
                    // When nothing matches, the root-node label is shown instead.
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevGroup"), Value = DeviceManager.Instance.DeviceGroups.FirstOrDefault(group => group.nID == vehicle.nGroup)?.Name ?? ResourceHelper.FindKey("RootDeviceNode") });
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusHeader"), Value = this.GetVehiclaStatus(vehicle) });
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevGpsTime"), Value = vehicle.TimeGPS });
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevLocation"), Value = vehicle.Location });
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevSpeed"), Value = vehicle.Spd });
                    this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevFee"), Value = VehicleStatusHelper.GetArrearStatus(vehicle) });
                });
        }

        /// <summary>
        /// 获取车辆状态信息
        /// </summary>
        /// <param name="dev">车辆信息</param>
        /// <returns>返回车辆状态信息</returns>
        private string GetVehiclaStatus(DeviceModel dev)
        {
            // The checks run in a fixed order: a null device gives an empty string, and IOnline
            // equal to 0 gives the Offline label before any status lookup. After that, JT and
            // non-JT devices take separate alarm checks.
            if (dev is null)
            {
                return string.Empty;
            }

            if (dev.IOnline == 0)
            {
                return ResourceHelper.FindKey("Offline");
            }

            if (DeviceExtension.IsJtDev(dev))
            {
                // A JT device with no state in JtVehicleStateManager gets an empty status, not
                // Online.
                if (JtVehicleStateManager.Instance.GetStatus(dev.DevID) is null)
                {
                    return "";
                }

                if (string.IsNullOrEmpty(DeviceAlarmManager.Instance.GetJtVehicleAlarmInfo(dev.DevID)))
                {
                    return ResourceHelper.FindKey("Online");
                }
                else
                {
                    return ResourceHelper.FindKey("Alarm");
                }
            }

            // For non-JT devices, a missing status also yields an empty string.
            var vehicleInfo = DeviceManager.Instance.GetStatus(dev.DevID);
            if (vehicleInfo is null)
            {
                return "";
            }
            var alarmInfo = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(vehicleInfo, dev);

            // The computed alarm text is stored on the status object returned by GetStatus, so
            // later readers of that object see it as well.
            vehicleInfo.AlarmInfo = alarmInfo;

            if (string.IsNullOrEmpty(vehicleInfo.AlarmInfo))
            {
                return ResourceHelper.FindKey("Online");
            }
            else
            {
                return ResourceHelper.FindKey("Alarm");
            }
        }

        /// <summary>
        /// 是否加载猫头鹰
        /// </summary>
        /// <param name="dev">车辆信息</param>
        /// <returns>已加载返回true</returns>
        private bool LoadOwl(DeviceModel dev)
        {
            // Returns true only when it has added rows. JT devices, and any device when the Owl
            // display is turned off, return false so that the caller falls back to its own HDOP
            // check.
            if (dev.IsJtDev)
            {
                return false;
            }
            if (!AppHelper.Instance.IsShowOwl())
            {
                return false;
            }
            // When no status exists, nothing is added and false is returned. The caller's own
            // lookup then also finds nothing, so no satellite or HDOP rows appear.
            var devStatusInfo = DeviceManager.Instance.GetStatus(dev.DevID);
            if (!(devStatusInfo is null))
            {
                this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DetailDevSim"), Value = dev.SimCard });
                this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Owl_ICCID"), Value = devStatusInfo.Iccid });
                this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Owl_GpsSatelliteNum"), Value = devStatusInfo.GnssSatelliteCount.ToString() });
                this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Owl_Hdop"), Value = $"{ devStatusInfo.GnssHdop:F2}" });
                return true;
            }
            return false;
        }

        /// <summary>
        /// 加载默认信息
        /// </summary>
        private void LoadDefault()
        {
            // Adds the ten labels of the base rows in the same order RefreshVehicleStatus uses,
            // all with empty values, so the panel shows its field names before any vehicle is
            // chosen.
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevType") });
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevName") });
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevId") });
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevCompany") });
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevGroup") });
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusHeader") });
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevGpsTime") });
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevLocation") });
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevSpeed") });
            this.VehicleStatusDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DevStatusDevFee") });
        }

        /// <summary>
        /// 判断是否欠费
        /// </summary>
        /// <param name="device">设备</param>
        /// <returns>欠费返回true</returns>
        private bool IsArrear(DeviceModel device)
        {
            // Billing is checked only when PayEnable is 1; any other value counts as not in
            // arrears.
            if (device.PayEnable == 1)
            {
                // Stored times are counted as seconds from this base date.
                DateTime payDate = new DateTime(1900, 1, 1, 0, 0, 0);
                if (device.due_date == 0)
                {
                    // With no explicit due date, the due moment is derived from the start time.
                    // For example, with cPayPeriod 3 and cPayDelayDay 5, it falls three months and
                    // five days after uiPayBegin.
                    payDate = payDate.AddSeconds(device.uiPayBegin);
                    // The DateTime here has Unspecified kind, which ToLocalTime treats as UTC, so
                    // the seconds value is read as UTC and shifted to local time.
                    payDate = payDate.ToLocalTime();
                    payDate = payDate.AddMonths(device.cPayPeriod);
                    payDate = payDate.AddDays(device.cPayDelayDay);
                }
                else
                {
                    // A nonzero due_date is used directly as seconds from the base date, and the
                    // period and delay fields are ignored.
                    payDate = payDate.AddSeconds(device.due_date);
                    payDate = payDate.ToLocalTime();
                }
                // The device is in arrears only when the current time is strictly after the due
                // moment; equal times do not count.
                return DateTime.Now > payDate;
            }

            return false;
        }

        /// <summary>
        /// 获取设备类型字符串
        /// </summary>
        /// <param name="devType">设备类型</param>
        /// <param name="protocol">协议类型</param>
        /// <returns>返回设备类型</returns>
        private string GetDevType(int devType, int protocol)
        {
            // Maps the numeric device type to a localized label. Codes with no branch, such as 9
            // or 16, return an empty string.
            string devTypeStr = string.Empty;

            if (devType == 1)
            {
                devTypeStr = ResourceHelper.FindKey("DevTypeMdvr");
            }
            else if (devType == 2)
            {
                devTypeStr = ResourceHelper.FindKey("DevTypeMobile");
            }
            else if (devType == 3)
            {
                devTypeStr = ResourceHelper.FindKey("DevTypeDvr");
            }
            else if (devType == 4)
            {
                devTypeStr = ResourceHelper.FindKey("DevTypePad");
            }
            else if (devType == 5)
            {
                devTypeStr = ResourceHelper.FindKey("GpsDevTypeStandard");
            }
            else if (devType == 6 || devType == 12)
            {
                // Types 6 and 12 share one label.
                devTypeStr = ResourceHelper.FindKey("GpsDevTypeStandard808");
            }
            else if (devType == 7)
            {
                devTypeStr = ResourceHelper.FindKey("GpsDevTypeStandard1078");
            }
            else if (devType == 8)
            {
                devTypeStr = ResourceHelper.FindKey("GpsDevTypeTaxi1078");
            }
            else if (devType == 10)
            {
                devTypeStr = ResourceHelper.FindKey("GpsDevTypeSpei");
            }
            else if (devType == 11)
            {
                devTypeStr = ResourceHelper.FindKey("GpsDevTypeDataInteract");
            }
            else if (devType == 13)
            {
                devTypeStr = ResourceHelper.FindKey("GpsDevTypeTbox17691");
            }
            else if (devType == 14)
            {
                devTypeStr = ResourceHelper.FindKey("GpsDevTypeTbox32960");
            }
            else if (devType == 15)
            {
                // Only type 15 also looks at the protocol: protocols 17 and 18 get their own
                // handheld labels, and any other protocol gets the generic tracker label.
                if (protocol == 17)//AT6  GPS手持机
                {
                    devTypeStr = ResourceHelper.FindKey("GpsDevTypeAT6GpsTracker");
                }
                else if (protocol == 18)//GV350M GPS手持机
                {
                    devTypeStr = ResourceHelper.FindKey("GpsDevTypeGV350MGpsTracker");
                }
                else
                {
                    devTypeStr = ResourceHelper.FindKey("GpsDevTypeGpsTracker");
                }
            }
            else if (devType == 17)
            {
                // This label is a fixed standard name and is not looked up through ResourceHelper.
                devTypeStr = "GB/T 28181-2016";
            }
            else if (devType == 50)
            {
                devTypeStr = ResourceHelper.FindKey("GpsDevTypeThirdPlat");
            }

            return devTypeStr;
        }
    }
}
