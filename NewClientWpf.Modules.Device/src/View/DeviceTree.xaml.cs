/*
 * Hosts the device tree control and opens most of the device module's windows. A DispatcherTimer
 * starts on Loaded and stops on Unloaded. Every five seconds it relabels root and group nodes with
 * online and total counts, and it recomputes each vehicle node's online flag, status icon and lock
 * icon, also publishing the icon to the map. The constructor calls Subcribe, which registers
 * UI-thread handlers on the Prism event aggregator; most handlers build a window and its view
 * model from the event payload and show it modally or modelessly. A few windows are kept in fields
 * and reused across events, and driver identity results are buffered until the user first opens
 * the record window from a popup.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Model;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.Modules.Device.View.ParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Modules.Device.ViewModel.ParamConfig;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using ModifySimView = NewClientWpf.Modules.Device.MyWindow.ModifySimView;
using System.Windows.Threading;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.Modules.Device.View.Jt808;
using NewClientWpf.Modules.Device.MyWindow.Upgrade;
using NewClientWpf.Modules.Device.ViewModel.Upgrade;

namespace NewClientWpf.Modules.Device.View
{
    /// <summary>
    /// DeviceTree.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceTree : UserControl
    {
        /// <summary>
        /// The statistic window currently open, if any. The statistic handler closes it before
        /// creating a new one, so that handler keeps at most one such window open at a time.
        /// </summary>
        private StatisticInfoView _statisticDialog;
        /// <summary>
        /// Resolved from the service locator in the constructor. It is used both to subscribe to
        /// the show-window events and to publish icon refreshes, tips, popups and the buffered
        /// driver results.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Application-wide counters. When its TotalCount is above zero, the timer labels root
        /// nodes with its OnlineCount and TotalCount instead of counting the tree's own vehicles.
        /// </summary>
        private readonly AppGlobalData _appGlobalData;

        /// <summary>
        /// Drives the periodic refresh of node labels and icons. The constructor sets its interval
        /// and Tick handler, and it runs only between Loaded and Unloaded.
        /// </summary>
        private readonly DispatcherTimer _vehicleTreeRefreshTimer=new DispatcherTimer();

        /// <summary>
        /// Created on the first talk-back event and then reused, so later events bring back the
        /// same window and view model.
        /// </summary>
        private TalkBackManageView _talkbackManageDialog;

        private bool hasShowAreaAlarm;

        /// <summary>
        /// Area alarm window, created lazily by the area alarm handler and reused; each notice is
        /// added to its existing view model.
        /// </summary>
        private MyWindow.AreaAlarm alarm;

        /// <summary>
        /// Single alarm result upload window, created with the control. The constructor binds it to
        /// alarmResultUploadVm, and every upload event adds to that view model and shows this same
        /// window.
        /// </summary>
        private AlarmResultUploadView alarmResultUploadDialog = new AlarmResultUploadView();

        /// <summary>
        /// Holds the accumulated upload results for the dialog. ParamDatas starts as an empty list,
        /// and each upload event passes its payload to AddNewAlarmResult on this one instance.
        /// </summary>
        private AlarmResultUploadViewModel alarmResultUploadVm = new AlarmResultUploadViewModel
        {
            ParamDatas = new List<AlarmResultUploadData>()
        };

        /// <summary>
        /// Driver identity record window shared by the driver result popup and the Jt808 record
        /// menu. Whichever path runs first creates it with its device id and false as the second
        /// argument, and both paths reuse it afterwards.
        /// </summary>
        private MyWindow.DriverIdentityRecognition driverIdentityRec;

        /// <summary>
        /// Separate instance of the same window type for the black list menu. It is created with
        /// true as the second argument and reused on later opens.
        /// </summary>
        private MyWindow.DriverIdentityRecognition blackListManage;

        /// <summary>
        /// Driver identity results received before the record window is first opened from a popup.
        /// The list is created on the first result and published in one batch by ViewDetailWindow.
        /// </summary>
        private List<ReportDriverInfoResultModel> LsDriverInfoModel;

        /// <summary>
        /// Set once by ViewDetailWindow after the buffered results are published. From then on,
        /// incoming results are no longer added to LsDriverInfoModel, and the batch is not
        /// published again.
        /// </summary>
        private bool HasNoticeToDriverInfoWindow = false;

        /// <summary>
        /// Resolves its services before calling Subcribe, because every subscription goes through
        /// _eventAggregator. The handlers are therefore registered as soon as the control is
        /// constructed, before it is loaded.
        /// </summary>
        public DeviceTree()
        {
            InitializeComponent();
            // The constructor takes no parameters, so both services are fetched from the global
            // service locator.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();

            // Five seconds between refreshes. Each tick walks the tree items and rebuilds labels
            // and icons on the UI thread, so a shorter interval means more UI-thread work.
            _vehicleTreeRefreshTimer.Interval = TimeSpan.FromSeconds(5);
            _vehicleTreeRefreshTimer.Tick += _vehicleTreeRefreshTimer_Tick;

            // Binds the reused upload dialog to its view model once here; the upload handler only
            // adds data and shows the window.
            alarmResultUploadDialog.DataContext = alarmResultUploadVm;
            
            Subcribe();

            // Loaded hands the tree to the view model and starts the timer. Unloaded only stops
            // the timer, so the event subscriptions made above remain in place.
            Loaded += DeviceTree_Loaded;
            Unloaded += DeviceTree_Unloaded;
        }

        /// <summary>
        /// Stops the refresh so ticks do not run while the control is out of the visual tree;
        /// Loaded starts it again if the control is attached again.
        /// </summary>
        private void DeviceTree_Unloaded(object sender, RoutedEventArgs e)
        {
            _vehicleTreeRefreshTimer.Stop();
        }

        /// <summary>
        /// Runs on the UI thread every five seconds. It takes the TreeViewItem objects found under
        /// tree, reads each DataContext as a DeviceNode and handles the node by type: root and
        /// group nodes get a name with online and total counts, and vehicle nodes get their online
        /// state and icons. Items whose DataContext is not a DeviceNode become null and match none
        /// of the branches.
        /// </summary>
        private void _vehicleTreeRefreshTimer_Tick(object sender, EventArgs e)
        {
            var items = tree.GetChildObjects<TreeViewItem>();
            // Nothing to refresh when no items are found.
            if (items.IsNull() || !items.Any())
                return;
            var list = items.Select(t => t.DataContext as DeviceNode).ToList();

            var index = 0;
            // Reused buffer for the vehicles under a root or group. It is cleared before each
            // collection, so counts never carry over between groups.
            var ids = new List<DeviceNode>();

            list.ForEach(n =>
            {
                // RootNode is tested before DeviceGroupNode, and each branch returns, so a node is
                // handled by the first branch it matches and no other.
                var root = n as RootNode;
                if (root != null)
                {
                    index++;
                    ids.Clear();
                    root.GetTotalVehicles(ids);
                    // The plain group name comes from DeviceManager on every tick, so the label is
                    // rebuilt from scratch and the previous "(x/y)" suffix is not repeated.
                    var groupName = DeviceManager.Instance.GetGroup(root.Id).Name;
                    // Global counts win when present. For example, group "Fleet" with OnlineCount
                    // 12 and TotalCount 40 becomes "Fleet(12/40)" whatever the tree holds. The
                    // collected vehicles are counted only when TotalCount is 0 or less.
                    if (_appGlobalData.TotalCount > 0)
                    {
                        root.NodeName = string.Format("{0}({1}/{2})", groupName, _appGlobalData.OnlineCount, _appGlobalData.TotalCount);
                    }
                    else
                    {
                        // Counts collected vehicles whose IsOnline equals 1, so 3 online out of 5
                        // collected gives "Fleet(3/5)".
                        root.NodeName = string.Format("{0}({1}/{2})", groupName, ids.Count(o => ((VehicleNode)o).IsOnline == 1), ids.Count());
                    }
                    return;
                }

                var deviceGroup = n as DeviceGroupNode;
                if (deviceGroup != null)
                {
                    index++;
                    ids.Clear();
                    deviceGroup.GetTotalVehicles(ids);
                    var groupName = DeviceManager.Instance.GetGroup(deviceGroup.Id).Name;
                    // Groups below the root always count their own collected vehicles; the global
                    // counters apply to root nodes only.
                    deviceGroup.NodeName = string.Format("{0}({1}/{2})", groupName, ids.Count(p => ((VehicleNode)p).IsOnline == 1), ids.Count());
                    return;
                }

                var vehicle = n as VehicleNode;
                if (vehicle != null)
                {
                    index++;
                    // A vehicle whose device DeviceManager no longer knows keeps its previous
                    // online flag and icons.
                    var dev = DeviceManager.Instance.GetDevice(vehicle.NodeId);
                    if (dev == null)
                        return;

                    // Copies the device's online value onto the node. The group branches count
                    // IsOnline == 1 from these node values, so a group handled earlier in the same
                    // tick shows the values written on the previous tick.
                    vehicle.IsOnline = dev.IOnline;

                    //获取设备icon
                    string icon = dev.IsJtDev ? GetJtVehicleNodeIcon(dev) : GetVehicleNodeIcon(dev);

                    // Stays empty unless the device has a logistics lock serial, so vehicles
                    // without a lock get an empty lock icon path.
                    string lockIconUrl = string.Empty;
                    if (dev.LogisticsLockSn.IsNotNullAndEmpty())
                    {
                        lockIconUrl = VehicleStatusHelper.GetLockStatusIcon(dev.nLockStatus, dev.LogisticsAlarmInfo);
                    }

                    // Both icons are computed before this call, so only the two property
                    // assignments run through CheckBeginInvokeOnUI.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        vehicle.NodeIcon = icon;
                        vehicle.LockStatusIcon = lockIconUrl;
                    });

                    //处理地图上车辆聚合图标刷新
                    _eventAggregator.GetEvent<RefreshVehicleIconEvent>().Publish(new RefreshVehicleIconEventParam
                    {
                        Id = vehicle.Id,
                        VehiIcon = icon,
                        VehiIconIndex = vehicle.DevIcon
                    });
                }
            });

        }

        /// <summary>
        /// Passes the named tree control to the view model and starts the refresh. The cast throws
        /// InvalidCastException if DataContext is another type, and a null DataContext throws
        /// NullReferenceException on the assignment.
        /// </summary>
        private void DeviceTree_Loaded(object sender, RoutedEventArgs e)
        {
            ((DeviceTreeViewModel)DataContext).tree = tree;
            // Ticks begin only once the control is loaded; Unloaded stops them again.
            _vehicleTreeRefreshTimer.Start();
        }

        /// <summary>
        /// Builds the status icon path for a non-JT device. T-box devices derive the status from
        /// the online value plus the GPS validity and alarm info in ExtVehiGps. Other devices use
        /// the status cached by DeviceManager and an alarm code from DeviceAlarmManager. Both paths
        /// end in GetDevStateIconByStatus with the device's VehicleIcon index.
        /// </summary>
        private string GetVehicleNodeIcon(DeviceModel dev)
        {
            if (dev.IsTboxDev())
            {
                int tboxStatus = DeviceManager.Instance.GetTboxVehicleStatusIcon(dev.IOnline, dev.ExtVehiGps.GpsValid,dev.ExtVehiGps.AlarmInfo);
                return GetDevStateIconByStatus(dev.VehicleIcon, tboxStatus);
            }
            else
            {
                var status = DeviceManager.Instance.GetStatus(dev.DevID);//缓存值
                var alarmCode = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(status, dev);
                int vehicleStatus = DeviceManager.Instance.GetVehicleStatusIcon(dev.IOnline, status, alarmCode);
                return GetDevStateIconByStatus(dev.VehicleIcon, vehicleStatus);
            }
        }

        /// <summary>
        /// Same mapping for JT devices. The status comes from the JtVehicleStateManager cache, and
        /// the online state is passed as a bool that is true only when IOnline equals 1.
        /// </summary>
        private string GetJtVehicleNodeIcon(DeviceModel dev)
        {
            var status = JtVehicleStateManager.Instance.GetStatus(dev.DevID);//缓存值
            int vehicleStatus = DeviceManager.Instance.GetJtVehileStatus(status, (dev.IOnline == 1));
            return GetDevStateIconByStatus(dev.VehicleIcon, vehicleStatus);
        }

        /// <summary>
        /// Returns the online or offline bitmap URI for an icon index; for example, 7 and false
        /// give a path ending in "Map/7_offline.bmp".
        /// </summary>
        private string GetVehicleDefaultIcon(int vehiIcon, bool online)
        {
            if (!online)
                return string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_offline.bmp", vehiIcon);

            return string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_online.bmp", vehiIcon);
        }

        /// <summary>
        /// Maps a status code to a bitmap suffix for the icon index: 0 gives online, 2 parkaccon, 3
        /// alarm, 9 stopaccon and 10 stopaccoff. Any other code, including negatives, keeps the
        /// offline bitmap, so an unknown status still yields a path. For example, index 4 and
        /// status 9 give a path ending in "Map/4_stopaccon.bmp".
        /// </summary>
        private string GetDevStateIconByStatus(int iconIndex, int status)
        {
            var vehicleIcon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_offline.bmp", iconIndex);
            if (status == 0)
            {
                vehicleIcon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_online.bmp", iconIndex);
            }
            else if (status == 3)
            {
                vehicleIcon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_alarm.bmp", iconIndex);
            }
            else if (status == 9)
            {
                vehicleIcon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_stopaccon.bmp", iconIndex);
            }
            else if (status == 10)
            {
                vehicleIcon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_stopaccoff.bmp", iconIndex);
            }
            else if (status == 2)
            {
                vehicleIcon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_parkaccon.bmp", iconIndex);
            }
            return vehicleIcon;
        }

        /// <summary>
        /// Writes a diagnostic log of every node found under the tree when the scroll position
        /// changes. It logs one line per root, group or vehicle node between start and end markers,
        /// and puts the number of logged nodes in the end marker. It changes no state.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var items = tree.GetChildObjects<TreeViewItem>();
            if (items.IsNull() || !items.Any())
                return;
            var list = items.Select(t => t.DataContext as DeviceNode).ToList();

            CommonHelper.Info("*******************tree view visiable part changed start******************************");

            // Counts only nodes that match one of the three types, so items with another
            // DataContext are neither logged nor counted.
            int index = 0;
            list.ForEach(n =>
            {
                var root = n as RootNode;
                if (root != null)
                {
                    index++;
                    CommonHelper.Info("root node: " + root.NodeName);
                    return;
                }

                var group = n as DeviceGroupNode;
                if (group != null)
                {
                    index++;
                    CommonHelper.Info("group node: " + group.NodeName);
                    return;
                }

                var vehicle = n as VehicleNode;
                if (vehicle != null)
                {
                    index++;
                    CommonHelper.Info("device node:" + vehicle.NodeName);
                    return;
                }

            });
            CommonHelper.Info(string.Format("*******************total count({0}) tree view visiable part changed end******************************", index));
        }
        /// <summary>
        /// Registers the show-window handlers on the event aggregator. Every subscription uses
        /// ThreadOption.UIThread, so Prism runs each callback on the UI thread, where windows can
        /// be created. Subscriptions passing true as the last argument are held by a strong
        /// reference; the rest use Prism's default weak reference. Nothing in this control
        /// unsubscribes them.
        /// </summary>
        private void Subcribe()
        {
            //显示设备参数设置框
            _eventAggregator.GetEvent<ShowVehicleParamsSettingEvent>().Subscribe(p =>
            {
                Window dialog = null;
                // MAN and TDA device types get the T-box parameter dialog with the whole payload;
                // every other type gets the generic vehicle dialog, keyed by DevId.
                if (p.DevType == (int)DeviceType.EnumDeviceType.MAN || p.DevType == (int)DeviceType.EnumDeviceType.TDA) //配备T-BOX终端机的油罐车
                {
                    dialog = new TboxParamSettingView();
                    var deviceSettingModel = new TboxParamSettingViewModel()
                    {
                        Dev = p
                    };
                    dialog.DataContext = deviceSettingModel;
                }
                else
                {
                    dialog = new VehicleSettingView();
                    var deviceSettingModel = new VehicleSettingViewModel()
                    {
                        CurrentDeviceId = p.DevId
                    };

                    dialog.DataContext = deviceSettingModel;
                }

                // ShowDialog blocks this handler until the user closes the dialog.
                dialog.ShowDialog();
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowSendTextWindowEvent>().Subscribe(devs =>
            {
                SendTextView dialog = new SendTextView();        
                // Copies icon, id and name from each selected node into a new TtsDevModel, so the
                // dialog works on its own list instead of the tree nodes.
                var vm = new SendTextViewModel
                {
                    SelectedDevicesSource = new System.Collections.ObjectModel.ObservableCollection<Modules.Device.Model.TtsDevModel>(devs.Select(d => new Modules.Device.Model.TtsDevModel
                    {
                        DevIcon = d.NodeIcon,
                        DevId = d.DevId,
                        DevName = d.NodeName,
                    }).ToList()),
                };
                dialog.DataContext = vm;
                dialog.ShowDialog();
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowSetGpsIntervalWindowEvent>().Subscribe(devId =>
            {
                SetGpsIntervalView dialog = new SetGpsIntervalView();
           
                // The interval dialog opens with 10 as its starting value; no current value is
                // read from the device here.
                var vm = new SetGpsIntervalViewModel()
                {
                    DevId = devId,
                    GpsInterval = 10
                };
                dialog.DataContext = vm;
               
                dialog.ShowDialog();

            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowSetWifiDownloadTaskWindowEvent>()
               .Subscribe(devId =>
               {
                   // Errors while building or showing the window are logged with message and stack
                   // trace instead of leaving the handler.
                   try
                   {
                       var dialog = new WifiDownloadTaskManageView();
                       var vm = new WifiDownloadTaskManageViewModel(devId);
                       dialog.DataContext = vm;
                       // Owned by the main window, so it stays above that window and closes with
                       // it.
                       dialog.Owner = Application.Current.MainWindow;
                       dialog.ShowDialog();
                   }
                   catch (Exception ex)
                   {
                       CommonHelper.Info(ex.Message + ",stack trace:" + ex.StackTrace);
                   }
               }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowAddNewWifiDownloadTaskWindowEvent>()
                .Subscribe(devId =>
                {
                    // Same pattern as the download task manager: failures are logged, and the
                    // owner is the main window.
                    try
                    {
                        var dialog = new AddWifiDownloadTaskView();
                        var vm = new AddWifiDownloadTaskViewModel(devId);
                        dialog.DataContext = vm;
                        dialog.Owner = Application.Current.MainWindow;
                        dialog.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        CommonHelper.Info(ex.Message + ",stack trace:" + ex.StackTrace);
                    }
                }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowDeviceDetailInfoWindowEvent>().Subscribe(dev =>
            {
                DeviceDetailView dialog = new DeviceDetailView();
                var vm = new DeviceDetailViewModel()
                {
                    DevId = dev.DevId,
                    Title=dev.NodeName+"_"+ResourceHelper.FindKey("MenuShowDeviceInfoTitle")
                };
                dialog.DataContext = vm;
                dialog.Owner = Application.Current.MainWindow;
                  dialog.ShowDialog();
            },ThreadOption.UIThread,true);

            _eventAggregator.GetEvent<ShowStatisticInfoWindowEvent>().Subscribe(group =>
            {
                // A null group is ignored. Otherwise the previous window is closed and a new one
                // is created before the try block, so the old window is replaced even if building
                // the view model fails.
                if (group == null)
                {
                    return;
                }
                // Cleared before the window opens; the superior patrol handler does the same.
                CommonHelper.IsOnwerMap = false;
                _statisticDialog?.Close();
                _statisticDialog = new StatisticInfoView();
                try
                {
                    var vehicles = new List<DeviceNode>();
                    // Collects every vehicle under the group and passes only their NodeId values
                    // to the view model.
                    group.GetTotalVehicles(vehicles);
                    // The title drops the count suffix that the refresh timer adds: "Fleet(3/5)"
                    // cuts at index 5 and yields "Fleet". A name without "(" gives -1, Substring
                    // throws, and the catch logs the message, so the new window is never shown.
                    var index = group.NodeName.IndexOf("(", StringComparison.Ordinal);
                    var title = ResourceHelper.FindKey("StateStatisticTitle") + " - " + group.NodeName.Substring(0, index);
                    var vm = new StatisticInfoViewModel(vehicles.Select(v => v.NodeId).ToList())
                    {
                        Title = title,
                    };
                    _statisticDialog.DataContext = vm;
                    // Show instead of ShowDialog, so the handler returns at once and the window
                    // stays open beside the main one.
                    _statisticDialog.Show();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowMotionDetectionWindowEvent>()
                .Subscribe(channel =>
                {
                    // Each event opens a new modal window for the given channel.
                    MotionDetectionView dialog = new MotionDetectionView();
                    var vm = new MotionDetectionViewModel()
                    {
                        CurrentChannel = channel
                    };
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowSetCoveredAreaWindowEvent>()
                .Subscribe(channel =>
                {
                    // Same shape as motion detection: a new modal window for the channel.
                    SetCoveredAreaView dialog = new SetCoveredAreaView();
                    var vm = new SetCoveredAreaViewModel()
                    {
                        Channel = channel,
                    };
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowTransparentDataWindowEvent>()
              .Subscribe(param =>
              {
                  // Device name, id and channel index are copied from the payload into the view
                  // model.
                  TransparentDataView dialog = new TransparentDataView();
                  var vm = new TransparentDataViewModel()
                  {
                      DevName = param.DevName,
                      DevId = param.DevId,
                      ChannelIndex = param.ChannelIndex
                  };
                  dialog.DataContext = vm;
                  dialog.ShowDialog();
              }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowOnlineUpgradeWindowEvent>()
              .Subscribe(vehicle =>
              {
                  // MAN and TDA devices open the modeless T-box terminal control window and skip
                  // the generic upgrade dialog.
                  if (vehicle != null)
                  {
                      if (vehicle.DevType == (int)DeviceType.EnumDeviceType.MAN || vehicle.DevType == (int)DeviceType.EnumDeviceType.TDA) //配备T-BOX终端机的油罐车
                      {
                          var view = new TerminalControlTbox(vehicle.NodeId);
                          view.Show();
                          return;
                      }
                  }

                  OnlineUpgradeView dialog = new OnlineUpgradeView();
                  var vm = new OnlineUpgradeViewModel(vehicle.NodeId)
                  {
                      Title = ResourceHelper.FindKey("OnlineUpgradeTitle") + "-" + vehicle.NodeName + "(" + vehicle.NodeId + ")"
                  };
                  dialog.DataContext = vm;
                  dialog.ShowDialog();
              }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ShowModidySimWindowEvent>().Subscribe(vehicle =>
            {
                // The payload is not used; the dialog opens without device data.
                ModifySimView modifySimDialog = new ModifySimView();
                modifySimDialog.ShowDialog();
            },ThreadOption.UIThread,true);

            _eventAggregator.GetEvent<ShowFormatHardDiskWindowEvent>().Subscribe(vehicle =>
            {
                // Passes the node id to the window's constructor.
                NewClientWpf.Modules.Device.MyWindow.FormatHardDisk view = new FormatHardDisk(vehicle.NodeId);
                view.ShowDialog();
            }, ThreadOption.UIThread, true);

            // Named methods handle these two events, and they pass no keep-alive argument, unlike
            // most subscriptions above.
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Subscribe(ShowJt808Window, ThreadOption.UIThread);

            _eventAggregator.GetEvent<DeviceFenceManageWindowEvent>().Subscribe(ShowDeviceFenceManage, ThreadOption.UIThread);

            //显示上级巡查窗口
            _eventAggregator.GetEvent<ShowSuperiorPatrolWindowEvent>().Subscribe(p =>
            {
                // Null payloads are ignored. Otherwise each event opens a new modeless window, so
                // several can be open at once.
                if (p == null)
                {
                    return;
                }

                try
                {
                    CommonHelper.IsOnwerMap = false;
                    var dialog = new SuperiorPatrolView();
                    var vm = new SuperiorPatrolViewModel()
                    {
                        ParamData = p
                    };
                    dialog.DataContext = vm;
                    dialog.Show();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.StackTrace);
                }
            }, ThreadOption.UIThread);

            // Same as the patrol handler: null is ignored, each event opens a new modeless window,
            // and errors are logged by stack trace only.
            _eventAggregator.GetEvent<ShowAlarmSupervisorWindowEvent>().Subscribe(p =>
            {
                if (p == null)
                {
                    return;
                }

                try
                {
                    var dialog = new AlarmSupervisorView();
                    var vm = new AlarmSupervisorViewModel()
                    {
                        ParamData = p
                    };
                    dialog.DataContext = vm;
                    dialog.Show();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.StackTrace);
                }
            }, ThreadOption.UIThread);

            //显示报警附件上传提示窗口
            _eventAggregator.GetEvent<ShowAlarmResultUploadWindowEvent>().Subscribe(p =>
            {
                if (p == null)
                {
                    return;
                }

                // The dialog is not recreated. The payload is appended to the shared view model,
                // then Show and Activate bring the one window forward with the accumulated list.
                try
                {
                    alarmResultUploadVm.AddNewAlarmResult(p);
                    alarmResultUploadDialog.Show();
                    alarmResultUploadDialog.Activate();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.StackTrace);
                }
            }, ThreadOption.UIThread);
            
            //显示CAN数据上传窗口
            _eventAggregator.GetEvent<ShowCanBusUploadDataEvent>().Subscribe(jsonPayload =>
            {
                // Passes the payload unchanged to the view model for display.
                var dialog = new CanBusUploadDataView();
                var vm = new CanBusUploadDataViewModel
                {
                    CanBusUploadData = jsonPayload
                };
                dialog.DataContext = vm;
                dialog.ShowDialog();
            }, ThreadOption.UIThread);

            //显示查询终端属性结果窗口
            _eventAggregator.GetEvent<ShowTerminalAttributeWindowEvent>().Subscribe(p =>
            {
                // Gives the view model both the whole payload and its DevId.
                var dialog = new QueryTerminalAttributeWindow();
                var vm = new QueryTerminalAttributeViewModel
                {
                    SrcData = p,
                    DevId = p.DevId
                };
                dialog.DataContext = vm;
                dialog.Owner = Application.Current.MainWindow;
                dialog.ShowDialog();
            }, ThreadOption.UIThread);

            //显示终端升级结果
            _eventAggregator.GetEvent<ShowTerminalUploadResult>().Subscribe(p =>
            {
                // Starts with the raw device id as the display name and replaces it with DevName
                // when the device is known.
                var devName = p.devIdno;
                var dev = DeviceManager.Instance.GetDevice(p.devIdno);
                if (dev != null)
                    devName = dev.DevName;

                var upgradeTypeStr = string.Empty;
                // Only upgrade types 0, 12 and 52 have a label. Any other type leaves the string
                // empty, and the message then has two spaces between the name and the result text.
                if (p.upgradeType == 0)
                {
                    upgradeTypeStr = ResourceHelper.FindKey("Jt808_TerminalControl_Terminal");
                }
                else if (p.upgradeType == 12)
                {
                    upgradeTypeStr = ResourceHelper.FindKey("Jt808_TerminalControl_RoadTransPermitICCardReader");
                }
                else if (p.upgradeType == 52)
                {
                    upgradeTypeStr = ResourceHelper.FindKey("Jt808_TerminalControl_BeidouSatellitePositioningModel");
                }

                // Result 0 publishes the success tip and any other value the failure tip. For
                // example, a known device "Truck 12" with type 52 and result 0 gives the name, the
                // positioning-model label and the success text, joined by spaces.
                if (p.Result == 0)
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = devName + " " + upgradeTypeStr + " " + ResourceHelper.FindKey("OnLineSuc")
                    });
                }
                else
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = devName + " "+ upgradeTypeStr + " "  + ResourceHelper.FindKey("OnLineFail")
                    });
                }

            }, ThreadOption.UIThread, true);
            
            //显示驾驶员身份识别记录结果
            _eventAggregator.GetEvent<ReportDriverInfoResultEvent>().Subscribe(data =>
            {
                // Creates the buffer on the first result. Until the user has opened the record
                // window through a popup, each result is also kept here for the batch publish in
                // ViewDetailWindow.
                if (LsDriverInfoModel == null)
                {
                    LsDriverInfoModel = new List<ReportDriverInfoResultModel>();
                }

                if (!HasNoticeToDriverInfoWindow)
                {
                    LsDriverInfoModel.Add(data);
                }

                // The record window is created once, with the device id of the first result, and
                // reused afterwards. Its device id comes from whichever of this handler or the
                // Jt808 menu ran first.
                if (driverIdentityRec == null)
                {
                    driverIdentityRec = new DriverIdentityRecognition(data.DevIdno, false);
                }
                var dev = DeviceManager.Instance.GetDevice(data.DevIdno);//拿终端
                // Converts the numeric result into the text shown after the time.
                var matchResult = VehicleStatusHelper.GetMatchResultDesc(data.result);
                // The message is the device name, or the raw id if the device is unknown, then the
                // report time formatted as yyyy-MM-dd HH:mm:ss, then the result text. A DateTime
                // value that Convert.ToDateTime cannot parse throws here, before any popup is
                // published. The View button runs ViewDetailWindow.
                var vm = new SimplePopupDialogViewModel
                {
                    Title = ResourceHelper.FindKey("DriverIdentityRecognition") ?? "",
                    Message = $"{dev?.DevName ?? data.DevIdno} {Convert.ToDateTime(data.DateTime):yyyy-MM-dd HH:mm:ss} {matchResult}",
                    IsAlarm = false,
                    ShowViewBtn = true,
                    ViewAlarmDetailCommand = new DelegateCommand(ViewDetailWindow)
                };
                var model = new PopupWindowModel
                {
                    Vm = vm,
                    WindowType = PopupWindowType.RegularClose
                };
                // The popup is published as an event instead of shown directly, with the
                // RegularClose window type.
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(model);
            }, ThreadOption.UIThread);

            // 显示密码输入对话窗口
            _eventAggregator.GetEvent<ShowInputPasswordEvent>().Subscribe(action =>
            {
                try
                {
                    // The caller's action is handed to the view model as ConfirmCallback; this
                    // handler does not run it itself.
                    Window dialog = new InputPasswordView();
                    dialog.Owner = Application.Current.MainWindow;
                    var vm = new InputPasswordViewModel()
                    {
                        ConfirmCallback = action
                    };
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message+","+ex.StackTrace);
                }
            }, ThreadOption.UIThread);

            // 显示设置通知抓拍的密码窗口
            _eventAggregator.GetEvent<ShowSetPwdWindowEvent>().Subscribe(p =>
            {
                try
                {
                    // Serial number and device id from the payload go directly to the view model.
                    Window dialog = new SetPwdView();
                    dialog.Owner = Application.Current.MainWindow;
                    var vm = new SetPwdViewModel()
                    {
                        SerialNum = p.SerialNum,
                        DevId = p.DevId
                    };
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message + "," + ex.StackTrace);
                }
            }, ThreadOption.UIThread);

            // 显示设置位置最大汇报时间间隔设置窗口
            _eventAggregator.GetEvent<ShowSetUploadIntervalWindowEvent>().Subscribe(p =>
            {
                try
                {
                    Window dialog = new SetUploadIntervalView();
                    dialog.Owner = Application.Current.MainWindow;
                    // The tuple's first item is the device id and the second the serial number.
                    var vm = new SetUploadIntervalViewModel()
                    {
                        DevId = p.Item1,
                        SerialNum = p.Item2
                    };
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message + "," + ex.StackTrace);
                }
            }, ThreadOption.UIThread);

            // 显示下发文件窗口
            _eventAggregator.GetEvent<ShowSendDriverIdentificationInfoWindowEvent>().Subscribe(devId =>
            {
                // The device id is set as a property instead of being passed to a constructor.
                SendDriverFaceInfoView dialog = new SendDriverFaceInfoView();
                var vm = new SendDriverFaceInfoViewModel()
                {
                    DevId = devId
                };
                dialog.DataContext = vm;
                dialog.ShowDialog();
            }, ThreadOption.UIThread);

           // 显示关键字管理窗口
            _eventAggregator.GetEvent<ShowJK6AManageKeywordLibWindowEvent>().Subscribe(devId =>
            {
                try
                {
                    // From here on, the JT dialogs receive the device id through their view model
                    // constructor and log only the exception message on failure.
                    KeyWordManageView dialog = new KeyWordManageView();
                    var vm = new KeyWordManageViewModel(devId);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

           // 显示6A扩展参数设置
            _eventAggregator.GetEvent<ShowJK6AExtParamSetWindowEvent>().Subscribe(devId =>
            {
                try
                {
                    // Extended parameter dialog for the device, modal.
                    Jt808.ParamSet.JK6AExtParamSetView dialog = new Jt808.ParamSet.JK6AExtParamSetView();
                    var vm = new ViewModel.Jt808.ParamSet.JK6AExtParamSetViewModel(devId);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            // 显示6A扩展报警参数设置
            _eventAggregator.GetEvent<ShowJK6AExtAlarmParamSetWindowEvent>().Subscribe(devId =>
            {
                try
                {
                    // Extended alarm parameter dialog for the device, modal.
                    Jt808.ParamSet.JK6AAlarmParamSetView dialog = new Jt808.ParamSet.JK6AAlarmParamSetView();
                    var vm = new ViewModel.Jt808.ParamSet.JK6AAlarmParamSetViewModel(devId);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            // 显示行驶记录仪参数设置
            _eventAggregator.GetEvent<ShowSetDrivingRecorderParamWindowEvent>().Subscribe(devId =>
            {
                try
                {
                    // Driving recorder parameter dialog for the device, modal.
                    Jt808.ParamSet.DrivingRecorderParamSetView dialog = new Jt808.ParamSet.DrivingRecorderParamSetView();
                    var vm = new ViewModel.Jt808.ParamSet.DrivingRecorderParamSetViewModel(devId);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            // 显示行驶记录仪历史采集记录
            _eventAggregator.GetEvent<ShowQueryDrivingRecorderCollectHistoryWindowEvent>().Subscribe(devId =>
            {
                try
                {
                    // Driving recorder collection history for the device, modal.
                    Jt808.DrivingRecorderCollectHistoryView dialog = new Jt808.DrivingRecorderCollectHistoryView();
                    var vm = new ViewModel.Jt808.DrivingRecorderCollectHistoryViewModel(devId);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            // 显示设备升级历史记录
            _eventAggregator.GetEvent<ShowQueryUpgradeHistoryWindowEvent>().Subscribe(dev =>
            {
                try
                {
                    UpgradeHistoryView dialog = new UpgradeHistoryView();
                    // Receives both the device id and the node name from the tree node.
                    var vm = new UpgradeHistoryViewModel(dev.DevId, dev.NodeName);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            // 显示设置防疫相关参数
            _eventAggregator.GetEvent<ShowSetEpidemicControlParamWindowEvent>().Subscribe(devId =>
            {
                try
                {
                    // Epidemic-control parameter dialog for the device, modal.
                    Jt808.ParamSet.JtSetEpidemicControlParamView dialog = new Jt808.ParamSet.JtSetEpidemicControlParamView();
                    var vm = new ViewModel.Jt808.ParamSet.JtSetEpidemicControlParamViewModel(devId);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            // 显示设置抽帧上传
            _eventAggregator.GetEvent<ShowGetVideoFrameWindowEvent>().Subscribe(devId =>
            {
                try
                {
                    // Video-frame extraction task dialog for the device, modal.
                    Jt808.SetExtractVideoFrameTaskView dialog = new Jt808.SetExtractVideoFrameTaskView();
                    var vm = new ViewModel.Jt808.SetExtractVideoFrameTaskViewModel(devId);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            //语音播报报警信息
            _eventAggregator.GetEvent<ShowSendAlarmTtsWindowEvent>().Subscribe(p =>
            {
                try
                {
                    Jt808.SendAlarmTtsView dialog = new Jt808.SendAlarmTtsView();
                    // The two tuple items are passed in order as the two constructor arguments.
                    var vm = new ViewModel.Jt808.SendAlarmTtsViewModel(p.Item1, p.Item2);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            //更新驾驶员信息
            _eventAggregator.GetEvent<ShowUpdateDriverLicenseWindowEvent>().Subscribe(p =>
            {
                try
                {
                    Jt808.UpdateDriverLicenseView dialog = new Jt808.UpdateDriverLicenseView();
                    // Same tuple handling as the alarm TTS dialog above.
                    var vm = new ViewModel.Jt808.UpdateDriverLicenseViewModel(p.Item1, p.Item2);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            _eventAggregator.GetEvent<ShowFenceAreaSearchWindowEvent>().Subscribe(p =>
            {
                try
                {
                    FenceAreaSearchView dialog = new FenceAreaSearchView();
                    // Passes the payload as the view model's only constructor argument.
                    var vm = new FenceAreaSearchViewModel(p);
                    dialog.DataContext = vm;
                    dialog.ShowDialog();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message);
                }
            }, ThreadOption.UIThread);

            //设置CAN总线数据采集时间间隔和上传时间间隔
            _eventAggregator.GetEvent<ShowSetCanIntervalWindowEvent>().Subscribe(devId =>
            {
                Jt808.SetCanIntervalView dialog = new Jt808.SetCanIntervalView();
                // The device id is set through the property initializer, as with the oil
                // calibration dialog below.
                var vm = new ViewModel.Jt808.SetCanIntervalViewModel()
                {
                    DevId = devId
                };
                dialog.DataContext = vm;
                dialog.ShowDialog();
            }, ThreadOption.UIThread, true);

            //标定车辆油量参数
            _eventAggregator.GetEvent<ShowCalibrateOilParamsWindowEvent>().Subscribe(devId =>
            {
                CalibrateOilParamsView dialog = new CalibrateOilParamsView();
                var vm = new CalibrateOilParamsViewModel()
                {
                    DevId = devId
                };
                dialog.DataContext = vm;
                dialog.ShowDialog();
            }, ThreadOption.UIThread, true);

            //抢话通知对讲设置
            _eventAggregator.GetEvent<ShowTalkBackManageWindowEvent>().Subscribe(devModel =>
            {
                // The talk-back window is built once, with the request of the first event. Its view
                // model lists later requests through its own subscription and holds the open
                // talk-back, so later events only show it again.
                if (_talkbackManageDialog == null)
                {
                    _talkbackManageDialog = new TalkBackManageView();
                    var vm = new TalkBackManageViewModel(devModel);
                    _talkbackManageDialog.DataContext = vm;
                }

                _talkbackManageDialog.Show();
            }, ThreadOption.UIThread);

            _eventAggregator.GetEvent<AddAreaAlarmNoticeEvent>().Subscribe(areaModel =>
            {
                var type = ConfigHelper.GetAppConfig(ConfigHelper.CustomType);
                // Area alarm notices are shown only when the configured custom type is
                // StdRaldaVio; otherwise the event is ignored.
                if (type == CustomFunctionType.StdRaldaVio.ToString())
                {
                    // Created on first use and kept, so notices accumulate in one list.
                    if (alarm == null)
                    {
                        alarm = new MyWindow.AreaAlarm();
                    }
                    // The cast throws unless the window's DataContext is an AreaAlarmViewModel.
                    AreaAlarmViewModel vm = (AreaAlarmViewModel)alarm.DataContext;
                    vm.AddItem(areaModel);
                    // Show on an already open window leaves it open; Topmost set to true keeps it
                    // above other windows after each new notice.
                    alarm.Show();
                    alarm.Topmost = true;
                }

            }, ThreadOption.UIThread);

        }   
        
        /// <summary>
        /// Command behind the popup's View button. It shows the shared record window owned by this
        /// control's window; on the first call only, it also clears the window's result list and
        /// publishes the buffered results in one batch. It expects driverIdentityRec to exist, as
        /// the result handler creates it before building the popup.
        /// </summary>
        private void ViewDetailWindow()
        {
            // Window.GetWindow returns the window hosting this control; if none is found, the
            // owner is left unset.
            Window mainWindow = Window.GetWindow(this);
            if (mainWindow != null)
            {
                // 将回放窗口显示在主应用程序顶层显示，以避免在顶层显示的主应用程序拦截。
                driverIdentityRec.Owner = mainWindow;
            }
          
            driverIdentityRec.Show();
            // Topmost is set to false after showing, so the window behaves as an ordinary owned
            // window.
            driverIdentityRec.Topmost = false;
            var vm = (DriverIdentityRecognitionViewModel)driverIdentityRec.DataContext;
            // The list is cleared before the batch is published, so buffered entries are not added
            // twice. Setting the flag stops further buffering and keeps the batch from being sent
            // again.
            if (!HasNoticeToDriverInfoWindow)
            {
                HasNoticeToDriverInfoWindow = true;
                vm.DriverInfoResultData.Clear();
                _eventAggregator.GetEvent<ReportDriverInfoResultByNoticeEvent>().Publish(LsDriverInfoModel);
            }
        }

        /// <summary>
        /// Opens the fence management dialog, passing the event's string payload to its
        /// constructor.
        /// </summary>
        private void ShowDeviceFenceManage(string msg)
        {
            var dialog = new DeviceFenceManage(msg);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Dispatches a JT808 menu choice to its dialog. The device is looked up first for the
        /// cases that branch on device type. Most cases only pass DevId or AttachData to a window
        /// constructor and show it modally. A menu type without a case does nothing.
        /// </summary>
        private void ShowJt808Window(ShowJt808WindowEventParam param)
        {
            var dev = DeviceManager.Instance.GetDevice(param.DevId);

            switch (param.MenuType)
            {
                case Jt808MenuEnum.Voyage_ReportDeviceParameters:
                    {
                        var view = new MyWindow.VechileReport(param.DevId);
                        view.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.Voyage_DeviceComputerCheck:
                    {
                        var view = new MyWindow.AVProperty(param.DevId);
                        view.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.SystemManagement_UpdateAreasAndLines:
                    {
                        var view = new View.Jt808.SetAreasAndLinesView();
                        // The view model comes from the service locator; DevId is set after
                        // resolution and before it becomes the DataContext.
                        var vm = ServiceLocator.Current.GetInstance<ViewModel.Jt808.SetAreasAndLinesViewModel>();
                        vm.DevId = param.DevId;
                        view.DataContext = vm;
                        view.ShowDialog();
                        break;
                    }
                // 查询线路
                case Jt808MenuEnum.SearchLine:
                    {
                        var view = new Jt808.QueryAreasAndLinesView();
                        // Resolved and given DevId the same way as the update case above.
                        var vm = ServiceLocator.Current.GetInstance<ViewModel.Jt808.QueryAreasAndLinesViewModel>();
                        vm.DevId = param.DevId;
                        view.DataContext = vm;
                        view.ShowDialog();
                        break;
                    }
                //删除线路
                case Jt808MenuEnum.SystemManagement_DeleteAreasAndLines:
                    {
                        var view = new Jt808.DeleteAreaAndLinesView();
                        // This view model is created without a device id.
                        var vm = new ViewModel.Jt808.DeleteAreaAndLinesViewModel();
                        view.DataContext = vm;
                        view.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.DeviceParameterSetting://参数设置
                    {
                        var view = new Jt808.ParamSet.JtParamSettingView();
                        var vm = new ViewModel.Jt808.ParamSet.JtParamSettingViewModel(param.DevId);
                        view.DataContext = vm;
                        view.ShowDialog();
                        // ShowDialog returns only after the window closes, so OnUnloaded runs as
                        // cleanup once the user is done.
                        vm.OnUnloaded();
                        break;
                    }
                case Jt808MenuEnum.MessageTransmission_SendText://文本下发
                    // AtsCar devices get the 2019 text view with device id and attachment; other
                    // devices get TxtSend with the attachment only. This branch reads dev from the
                    // lookup above.
                    if (dev.DevType == (int)DevTypes.AtsCar)
                    {
                        var newDialog = new MyWindow.TxtSendJt2019View();
                        newDialog.DataContext = new ViewModel.Jt808.TxtSendJt2019ViewModel(param.DevId, param.AttachData);
                        newDialog.ShowDialog();
                    }
                    else
                    {
                        var dialog = new TxtSend(param.AttachData);
                        dialog.ShowDialog();
                    }
                    break;
                case Jt808MenuEnum.InformationService_EventSetting://事件设置
                    {
                        var dialog = new EventSet(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.InformationService_QuestionDown://提问下发
                    {
                        var dialog = new QuestionDown(param.AttachData);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.InformationService_InfoTransmitAndSetting://信息点播菜单设置
                    {
                        var dialog = new InfoPlayMenuSet(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.InformationService_InformationService://信息服务
                    {
                        var dialog = new InfoService();
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.TelephoneListening_Setting://电话回拨
                    {
                        var dialog = new TelCallback(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.TelephoneListening_ContactSetting://监听
                    {
                        var dialog = new SetTelBook(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.VehileController:
                    {
                        var dialog = new MyWindow.VehicleControl(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.DrivingInformationCollection://驾驶员信息采集
                    // Same split as text sending: AtsCar devices get the 2019 collection view,
                    // others the ExerciseData window.
                    if (dev.DevType == (int)DevTypes.AtsCar)
                    {
                        var newDialog = new MyWindow.Jt2019DrivingDataCollectionView();
                        newDialog.DataContext = new ViewModel.Jt808.Jt2019DrivingDataCollectionViewModel(param.DevId);
                        newDialog.ShowDialog();
                    }
                    else
                    {
                        var dialog = new MyWindow.ExerciseData(param.DevId); //旧标准
                        dialog.ShowDialog();
                    }
                    break;
                case Jt808MenuEnum.DrivingInformationCollectionStandard://驾驶员数据采集
                    {
                        var dialog = new MyWindow.TravelDataDownload(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.PositionTrackingControl://位置跟踪控制
                    {
                        var dialog = new MyWindow.TrackControl(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.MessageTransmission_DownlinkTransmit://透传下发
                    {
                        var dialog = new MyWindow.DownlinkData(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.InformationService_PhotographingSend://拍照下发
                    {
                        var dialog = new MyWindow.CameraSnapshot(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.MessageTransmission_PlatformRsa://平台RSA公钥
                    {
                        var dialog = new MyWindow.PlatformRSA(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.InformationService_MultimediaStorage://多媒体保存控制
                    {
                        var dialog = new MyWindow.MultimediaStorge(param.DevId);
                        dialog.ShowDialog();
                        break;
                    }
                case Jt808MenuEnum.DriverIdentityRecognitionRecord:
                    // Shares driverIdentityRec with the popup path, so opening it here first fixes
                    // its device id for later popups too.
                    if (driverIdentityRec == null)
                    {
                        driverIdentityRec = new DriverIdentityRecognition(param.DevId, false);
                    }

                    Window mainWindow = Window.GetWindow(this);
                    if (mainWindow != null)
                    {
                        // 将回放窗口显示在主应用程序顶层显示，以避免在顶层显示的主应用程序拦截。
                        driverIdentityRec.Owner = mainWindow;
                    }

                    // Modeless, so repeated menu clicks bring back the same window.
                    driverIdentityRec.Show();
                    driverIdentityRec.Topmost = false;
                    break;

                case Jt808MenuEnum.AddAndUpdatePortrait:
                    {
                        var dialog = new Jt808.UpdatePortraitView();
                        // Device id and attachment go to the view model constructor.
                        dialog.DataContext = new ViewModel.Jt808.UpdatePortraitViewModel(param.DevId, param.AttachData);
                        dialog.ShowDialog();
                    }
                    break;

                case Jt808MenuEnum.BlackListManage:
                    // The black list uses its own instance, created with true, so it is separate
                    // from the record window even for the same device.
                    if (blackListManage == null)
                    {
                        blackListManage = new DriverIdentityRecognition(param.DevId, true);
                    }

                    Window mainWindow2 = Window.GetWindow(this);
                    if (mainWindow2 != null)
                    {
                        // 将回放窗口显示在主应用程序顶层显示，以避免在顶层显示的主应用程序拦截。
                        blackListManage.Owner = mainWindow2;
                    }

                    blackListManage.Show();
                    blackListManage.Topmost = false;
                    break;
            }
        }
    }
}
