/*
 * Keeps the vehicle rows of the `gps` data grid current and reports which devices those rows show.
 * A `System.Timers.Timer` ticks every GPS_UPDATE_TIME milliseconds. Each tick collects the
 * `VehicleStateViewModel` of every row found under `gps` and reloads it from one of three status
 * sources, chosen by device kind. Scrolling or resizing the grid publishes the row device ids
 * through `GpsModelShowItemsChangedEvent`. The timer starts only on `Loaded`, and
 * `ClosingShellEvent` stops it for good.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.MapMonitor.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DeviceExtension = NewClientWpf.Util.Extensions.DeviceExtension;
using Timer = System.Timers.Timer;

namespace NewClientWpf.Modules.MapMonitor.View
{
    /// <summary>
    /// GpsMonitorView.xaml 的交互逻辑
    /// 监控区
    /// </summary>
    public partial class GpsMonitorView
    {
        readonly IEventAggregator _eventAggregator;
        readonly Timer _devRefreshTimer = new Timer();
        /// <summary>
        /// Set once by the closing handler and tested first in every tick, so a tick already raised
        /// while the timer stops does no work.
        /// </summary>
        bool _isClosing;
        GpsMonitorViewModel _vm;

        public GpsMonitorView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // The setting is in milliseconds with a default of "5000", that is 5 seconds;
            // `Convert.ToInt32` throws on a non-numeric value, which fails construction.
            var gpsUpdateTime = Convert.ToInt32(ServiceLocator.Current.GetInstance<IAppSettingService>().GetAppSetting("CONFIG", "GPS_UPDATE_TIME", 5000.ToString()));
            _devRefreshTimer.Interval = gpsUpdateTime;
            _devRefreshTimer.Elapsed += _devRefreshTimer_Elapsed;
            Subscribe();
            // The timer is started in `Loaded` rather than here, so no refresh runs before the
            // grid has rows to walk.
            Loaded += GpsMonitorView_Loaded;
        }

        void _devRefreshTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (_isClosing) return;
            // `Elapsed` of `System.Timers.Timer` is raised on a thread-pool thread, so the walk
            // over the grid rows is handed to `DispatcherHelper.Run` instead of running inline.
            DispatcherHelper.Run(() =>
            {
                var dgRows = gps.GetChildObjects<DataGridRow>();
                if (dgRows.Any() && dgRows != null)
                {
                    // A row whose `DataContext` is not a `VehicleStateViewModel` yields a null
                    // entry here.
                    var vms = dgRows.Select(x => (x.DataContext as VehicleStateViewModel));
                    if (vms == null) return;
                    vms.ToList().ForEach(RefreshDevice);
                }
            });
        }

        /// <summary>
        /// Picks the status source by device kind, and the first matching branch wins. A device
        /// that has `IsJtDev` set or `DevType` 17 takes the first branch even if `IsTboxDev` is
        /// also true. An unknown device, or a null status, leaves the row untouched.
        /// </summary>
        void RefreshDevice(VehicleStateViewModel dev)
        {
            var device = DeviceManager.Instance.GetDevice(dev.DevId);
            if (device == null) return;
            
            if (device.IsJtDev || device.DevType == 17)
            {
                var vehicleState = JtVehicleStateManager.Instance.GetStatus(dev.DevId);
                if (vehicleState == null) return;
                DispatcherHelper.CheckBeginInvokeOnUI(() => dev.Load(vehicleState, device));
            }
            else if (device.IsTboxDev())
            {
                // The twelve `ExtVehiGps` strings are taken now, before the UI call, and joined
                // with ',' in this fixed order, so each value's position in `GpsStatus` depends on
                // this order.
                var gpsStatus = new List<string>
                {
                    device.ExtVehiGps.ObdStatus
                    , device.ExtVehiGps.DataInfo
                    , device.ExtVehiGps.ExtendInfo
                    , device.ExtVehiGps.ShangHaiLandMark
                    , device.ExtVehiGps.AlarmInfo
                    ,device.ExtVehiGps.VehicleData
                    ,device.ExtVehiGps.DriveMotorData
                    ,device.ExtVehiGps.FuelCellData
                    ,device.ExtVehiGps.EngineData
                    ,device.ExtVehiGps.ExtremeValueData
                    ,device.ExtVehiGps.ResdTemperatureData
                    ,device.ExtVehiGps.ResdVoltageData
                };
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    dev.GpsStatus = gpsStatus.JoinTogether(',');
                    dev.Alarm = device.ExtVehiGps.AlarmInfo;
                    dev.Load(device);
                });
            }
            else
            {
                var vehicleState = DeviceManager.Instance.GetStatus(dev.DevId);
                if (vehicleState == null) return;
                DispatcherHelper.CheckBeginInvokeOnUI(() => dev.Load(vehicleState, device));
            }
        }

        void Subscribe()
        {
            _eventAggregator.GetEvent<ResetVehicleStatusRefreshIntervalEvent>().Subscribe(interval =>
            {
                // The event carries seconds; for example 10 becomes an interval of 10000 ms.
                _devRefreshTimer.Interval = interval * 1000; //接收秒，单位转化为ms
            });

            // The flag is raised before the timer is stopped and unhooked, so a tick already in
            // flight returns at once.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                _isClosing = true;
                _devRefreshTimer.Enabled = false;
                _devRefreshTimer.Stop();
                _devRefreshTimer.Elapsed -= _devRefreshTimer_Elapsed;
            }, ThreadOption.UIThread);
        }

        void GpsMonitorView_Loaded(object sender, RoutedEventArgs e)
        {
            // If no `ScrollViewer` is found, only size changes publish the visible ids.
            var viewer = gps.GetVisualChild<ScrollViewer>();
            if (viewer != null)
            {
                viewer.ScrollChanged += ScrollViewer_ScrollChanged;
            }
            gps.SizeChanged += Gps_SizeChanged;
            _devRefreshTimer.Start();
            _vm = DataContext as GpsMonitorViewModel;
        }


        void Gps_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            GpsModelShowItemsChanged();

        }

        /// <summary>
        /// Shared by the scroll and resize handlers. For example, rows for devices A, B and C
        /// publish [A, B, C] in row order; with no rows nothing is published.
        /// </summary>
        void GpsModelShowItemsChanged()
        {
            var dgRows = gps.GetChildObjects<DataGridRow>();
            if (dgRows == null || !dgRows.Any()) return;
            var vms = dgRows.ToList().Select(x => x.DataContext as VehicleStateViewModel).ToList();
            var ids = vms.Select(m => m.DevId).ToList();
            _eventAggregator.GetEvent<GpsModelShowItemsChangedEvent>().Publish(ids);
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            GpsModelShowItemsChanged();
        }
    }
}
