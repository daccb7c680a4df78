/*
 * Hosts a native map window inside a WinForms control and keeps local caches that mirror what the
 * map holds. Every call goes through MapApi using the integer handle that InitMap obtains, and
 * almost every public method does nothing while that handle is zero, so InitMap must run first and
 * FreeMap returns the control to that inert state. Vehicles, markers and tracks are drawn through
 * their own MapApi calls, and the caches map vehicle ids and marker ids to native handles and the
 * latest GPS data. User actions in the map come back through two native callbacks, which turn them
 * into Prism events on the shared IEventAggregator. A dispatcher timer started by EnableCluster
 * refreshes clustering every ten seconds.
 */
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using NewClientWpf.PubStubEvents;
using NetworkCommonLib.Models;
using MapRectangleModel = NetworkCommonLib.MapRectangleModel;


namespace NewClientWpf.Controls.UserControls
{
    public partial class MapControl : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Native map handle written by MAP_InitMap through ref. Zero means no map exists, and
        /// nearly every method checks it before calling MapApi. FreeMap sets it back to zero.
        /// </summary>
        private int _mapHandle;
        /// <summary>
        /// InitMap stores the map type before its early return, so the value changes even when the
        /// map already exists. MarkerCenterCallback copies it into the config it offers to save.
        /// </summary>
        private int _mapType = (int)MapType.TmapType_Normal;
        /// <summary>
        /// Created in the constructor, so Tick runs on the dispatcher of the thread that built the
        /// control. Only EnableCluster starts it, and FreeMap or StopMapClusterTimer stops it.
        /// </summary>
        private readonly DispatcherTimer _mapCluster = new DispatcherTimer();
        /// <summary>
        /// Ids of vehicles the native map accepted. An id is added only after MAP_InsertVehicle
        /// returns 0 and removed only after MAP_DeleteVehicle returns 0. Insert, update, locate and
        /// menu methods all consult this list first.
        /// </summary>
        private readonly List<int> _vehiclesInMap = new List<int>();
        /// <summary>
        /// Maps a caller's marker id to the native marker handle, which is what MapApi calls take.
        /// GetMarkerIdByHandle searches it in the other direction, and callback type 28 uses that
        /// search to drop entries.
        /// </summary>
        private readonly Dictionary<uint, int> _markersInMap = new Dictionary<uint, int>();
        /// <summary>
        /// Holds the parameter object from a vehicle's first successful insert and never replaces
        /// it. MapMenuClickCallback reads DevId, DevName and ChNames from it through the indexer,
        /// which throws KeyNotFoundException for an id that was never inserted.
        /// </summary>
        private readonly Dictionary<int, UpdateVehicleJsonParam> _vehicleIdToDevIds = new Dictionary<int, UpdateVehicleJsonParam>();
        /// <summary>
        /// Latest GPS snapshot per vehicle id. Access is guarded by locking the dictionary itself.
        /// UpdateVehicle reads it to keep the old position when the GPS time has not changed, and
        /// callback type 102 reads DevId from it.
        /// </summary>
        private readonly Dictionary<int, UpdateVehicleJsonParam> _vehicleGpsStamps = new Dictionary<int, UpdateVehicleJsonParam>();
        /// <summary>
        /// Handle of the single track this control draws. Zero means no track, and the
        /// track-creating methods refuse to create a second one while it is non-zero.
        /// </summary>
        private int _trackHandle;
        /// <summary>
        /// Receives the handle of each marker created from a map callback in AddMarkerCallback.
        /// That handle is then published in MarkerJsonModel.
        /// </summary>
        private int _markerHandle;
        /// <summary>
        /// Tracks full-screen state. ChangeToolBar and RefreshMapToolBarFullScreenStatus update it,
        /// and FullScreenCallback publishes it.
        /// </summary>
        private bool _isFullScreen;

        /// <summary>
        /// The callback delegates are kept in readonly fields so they stay reachable for as long as
        /// the native map may call them. A delegate passed only as a temporary could be collected
        /// while still registered.
        /// </summary>
        private readonly MapApi.FUNMapMarkerCB _mapMarkerCallback;
        private readonly MapApi.FUNClickMenuCB _mapMenuClickCallback;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set to true by AddMarkerCallback, which then spins until StopBlockMapCallback sets it
        /// back to false.
        /// </summary>
        private bool _blockMapCallback;
        /// <summary>
        /// Set only by the three-argument InitMap. When false, a double click on a vehicle
        /// (callback type 102) publishes nothing.
        /// </summary>
        private bool _isMonitor;
        /// <summary>
        /// Device ids whose position push is active. SetCurrentShowedDevices locks on this list
        /// while it compares the old set with the new one and replaces it.
        /// </summary>
        private List<string> _showedDevs = new List<string>();
        /// <summary>
        /// Volatile, so a value written on one thread through SetCurrentVisibleDataIndex is seen by
        /// other threads without a lock.
        /// </summary>
        private volatile int _updatePosIndex = 0;
        /// <summary>
        /// Comma-separated pixel pairs from callback types 18 and 21. They are stored when the
        /// callback fires and read about 1.5 seconds later by CaptureCallback.
        /// </summary>
        private string _posx;
        private string _posy;
        #endregion

        #region Constructors

        /// <summary>
        /// The event aggregator is resolved and the callbacks are bound here because both fields
        /// are readonly. ServiceLocator.Current must be configured before a MapControl is built.
        /// The timer is only set up here, not started.
        /// </summary>
        public MapControl()
        {
            InitializeComponent();

            // Enables double buffering and user painting for the control that the native map is
            // drawn into.
            SetStyle(
                ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
                ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            //定时进行相应处理
            InitClusterTimer();

            //处理Size事件
            SizeChanged += MapControl_SizeChanged;
            //注册回调
            _mapMarkerCallback = MapMarkerCallback;
            _mapMenuClickCallback = MapMenuClickCallback;
        }
        #endregion

        /// <summary>
        /// Keeps the native map window in step with the control's size. Before InitMap this does
        /// nothing, because ResizeMap checks the handle.
        /// </summary>
        private void MapControl_SizeChanged(object sender, EventArgs e)
        {
            ResizeMap();
        }

        #region init map

        /// <summary>
        /// Creates the native map in this control's window unless one already exists. Longitude and
        /// Latitude arrive as integer millionths of a degree. A longitude of zero passes empty
        /// centre strings, or "0" for the Earth type. The Earth type gets a fixed argument set that
        /// ignores ShowTool. Marker and menu callbacks are registered only when ClickAble is set.
        /// </summary>
        public void InitMap(UserMapConfigModel config)
        {
            _mapType = config.MapType;

            if (_mapHandle != 0)
            {
                return;
            }
            // Only the longitude is tested, so a zero longitude with a non-zero latitude still
            // takes the no-centre branch.
            if (config.Longitude == 0)
            {
                if (config.MapType == (int)MapType.TmapType_Earth)
                {
                    MapApi.MAP_InitMap(config.MapType, Handle, config.Zoom, "0", "0", false, "", false, "1", ref _mapHandle, true);
                }
                else
                {
                    MapApi.MAP_InitMap(config.MapType, Handle, config.Zoom, "", "", config.ShowTool, "blue", true, "3,0,1,8", ref _mapHandle, true);
                }
            }
            else
            {
                // Example: Longitude 116397128 / 1000000.0 formatted with f6 under the invariant
                // culture gives "116.397128", always with a dot separator.
                string longString = string.Format(CultureInfo.InvariantCulture, "{0:f6}", config.Longitude / 1000000.0);
                string latString = string.Format(CultureInfo.InvariantCulture, "{0:f6}", config.Latitude / 1000000.0);
                if (config.MapType == (int)MapType.TmapType_Earth)
                {
                    MapApi.MAP_InitMap(config.MapType, Handle, config.Zoom, longString, latString, false, "", false, "1", ref _mapHandle, true);
                }
                else
                {
                    MapApi.MAP_InitMap(config.MapType, Handle, config.Zoom, longString, latString, config.ShowTool, "blue", true, "3,0,1,8",
                   ref _mapHandle, true);
                }
            }
            // Without this step the map still draws, but marker actions and vehicle menu clicks
            // never reach MapMarkerCallback or MapMenuClickCallback.
            if (config.ClickAble)
            {
                MapApi.MAP_SetMapMarkerCB(_mapHandle, Handle, _mapMarkerCallback);
                MapApi.MAP_SetClickMenuCB(_mapHandle, Handle, _mapMenuClickCallback);
            }

            if (!config.ShowTool)
            {
                //隐藏类型、图层菜单
                MapApi.MAP_ShowToolbar(_mapHandle, 0, false);
            }
        }

        /// <summary>
        /// Same as the overload above, except that it records the monitor flag and appends
        /// extraOptions to the marker options. _isMonitor is updated even when the early return
        /// below skips creation because the map already exists.
        /// </summary>
        public void InitMap(UserMapConfigModel config, string extraOptions, bool isMonitor = false)
        {
            _isMonitor = isMonitor;

            _mapType = config.MapType;

            if (_mapHandle != 0)
            {
                return;
            }

            // The strings are joined with no separator, so extraOptions needs its own leading
            // comma. For example, ",3" gives "blue,3", while "3" would give "blue3".
            string markerOptions = "blue" + extraOptions; //"blue,3,0,1,8,2"; 底色可以替换不知道megmap是识别摄像机标号的

            if (config.Longitude == 0)
            {
                if (config.MapType == (int)MapType.TmapType_Earth)
                {
                    MapApi.MAP_InitMap(config.MapType, Handle, config.Zoom, "0", "0", false, "", false, "1", ref _mapHandle, true);
                }
                else
                {
                    MapApi.MAP_InitMap(config.MapType, Handle, config.Zoom, "", "", config.ShowTool, markerOptions, true, "3,0,1,8", ref _mapHandle, true);
                }
            }
            else
            {
                string longString = string.Format(CultureInfo.InvariantCulture, "{0:f6}", config.Longitude / 1000000.0);
                string latString = string.Format(CultureInfo.InvariantCulture, "{0:f6}", config.Latitude / 1000000.0);
                if (config.MapType == (int)MapType.TmapType_Earth)
                {
                    MapApi.MAP_InitMap(config.MapType, Handle, config.Zoom, longString, latString, false, "", false, "1", ref _mapHandle, true);
                }
                else
                {
                    MapApi.MAP_InitMap(config.MapType, Handle, config.Zoom, longString, latString, config.ShowTool, markerOptions, true, "3,0,1,8",
                   ref _mapHandle, true);
                }
            }
            if (config.ClickAble)
            {
                MapApi.MAP_SetMapMarkerCB(_mapHandle, Handle, _mapMarkerCallback);
                MapApi.MAP_SetClickMenuCB(_mapHandle, Handle, _mapMenuClickCallback);
            }

            if (!config.ShowTool)
            {
                //隐藏类型、图层菜单
                MapApi.MAP_ShowToolbar(_mapHandle, 0, false);
            }
        }

        /// <summary>
        /// Hides toolbar item 8 only. It does nothing before the map exists.
        /// </summary>
        public void HideMenus()
        {
            if (_mapHandle == 0)
            {
                return;
            }
            MapApi.MAP_ShowToolbar(_mapHandle, 8, false);//隐藏关联设备、全屏
        }

        /// <summary>
        /// Hides each listed toolbar item in turn. A null list throws, because ForEach is called on
        /// it.
        /// </summary>
        public void HideMenus(List<int> toolBarIds)
        {
            if (_mapHandle == 0)
            {
                return;
            }
            toolBarIds.ForEach(id => MapApi.MAP_ShowToolbar(_mapHandle, id, false));//隐藏关联设备、全屏
        }

        /// <summary>
        /// The track is deleted before the map it was drawn on, and both handles are reset to zero.
        /// This turns later calls into no-ops and lets InitMap create a fresh map. The cluster
        /// timer is stopped so it no longer ticks.
        /// </summary>
        public void FreeMap()
        {
            if (_trackHandle != 0)
            {
                MapApi.MAP_TKDeleteTrack(_trackHandle);
                _trackHandle = 0;
            }
            if (_mapHandle != 0)
            {
                MapApi.MAP_FreeMap(_mapHandle);
                _mapHandle = 0;
            }

            _mapCluster?.Stop();
        }

        /// <summary>
        /// Passing false does nothing: it neither disables clustering nor stops a timer that is
        /// already running. Passing true enables clustering on the native side and starts the
        /// ten-second refresh.
        /// </summary>
        public void EnableCluster(bool enableCluster = true)
        {
            if (_mapHandle == 0)
            {
                return;
            }
            if (enableCluster)
            {
                MapApi.MAP_SetClusterEnable(_mapHandle, 0);
                _mapCluster.Start();
            }
        }

        public void ResizeMap()
        {
            if (_mapHandle != 0)
            {
                MapApi.MAP_MoveWnd(_mapHandle);
            }
        }

        /// <summary>
        /// Releases the wait loop in AddMarkerCallback. Whoever handles AddMarkerEvent must call
        /// this, or the thread running that callback stays in the loop.
        /// </summary>
        public void StopBlockMapCallback()
        {
            _blockMapCallback = false;
        }

        public void SetCurrentVisibleDataIndex(int currentVisibleIndex)
        {
            _updatePosIndex = currentVisibleIndex;
        }

        /// <summary>
        /// Stops position push for every previously shown device that is missing from devIds, then
        /// replaces the list. Example: old [A, B] and new [B, C] unregister A only and leave [B,
        /// C]. Devices that DeviceManager cannot find are skipped silently.
        /// </summary>
        public void SetCurrentShowedDevices(List<string> devIds)
        {
            lock (_showedDevs)
            {
                _showedDevs.ForEach(devId =>
                {
                    if (!devIds.Contains(devId))
                    {
                        //停止推送
                        var device = DeviceManager.Instance.GetDevice(devId);
                        if (device != null)
                        {
                            PositionManager.Instance.UnRegister(device.nID);
                        }
                    }
                });
                _showedDevs.Clear();
                _showedDevs.AddRange(devIds);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns true only when a map exists and MAP_IsLoadComplete returns 0. Throughout this
        /// control, a return of 0 from MapApi is treated as success.
        /// </summary>
        public bool IsMapLoadComplete()
        {
            if (_mapHandle == 0)
            {
                return false;
            }
            return MapApi.MAP_IsLoadComplete(_mapHandle) == 0;
        }

        public void StopMapClusterTimer()
        {
            _mapCluster?.Stop();
        }

        /// <summary>
        /// Returns the raw native handle, which is zero before InitMap or after FreeMap.
        /// </summary>
        public int GetMapHandle()
        {
            return _mapHandle;
        }

        #endregion

        #region map vehicle control

        /// <summary>
        /// Inserts each vehicle in list order. Ids already on the map are skipped by InsertVehicle,
        /// so calling this twice with the same list adds nothing new.
        /// </summary>
        public void InsertVehicles(List<UpdateVehicleJsonParam> vehicles)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            if (vehicles == null)
            {
                return;
            }
            vehicles.ForEach(InsertVehicle);

            RegisterPosition(vehicles);
        }

        /// <summary>
        /// Clears every vehicle from the native map and from the cache, ignoring each delete
        /// result. Because the cache is now empty, UpdateVehicle takes its insert branch, so the
        /// talk-back vehicle ends up alone on the map and is centred when SelectCenter is set.
        /// </summary>
        public void LocateTalkBackVehicle(UpdateVehicleJsonParam vehicle)
        {
            if (_vehiclesInMap.Any())
            {
                for (int i = 0; i < _vehiclesInMap.Count; i++)
                {
                    MapApi.MAP_DeleteVehicle(_mapHandle, _vehiclesInMap[i]);
                }
            }
            _vehiclesInMap.Clear();
            UpdateVehicle(vehicle);//相当于insert
        }

        /// <summary>
        /// Adds a vehicle to the native map once. Name, icon, position and menus are set, and both
        /// dictionaries are filled, only after MAP_InsertVehicle returns 0. A failed insert leaves
        /// no trace, so a later call can retry. A null Speed is sent as an empty string, and
        /// GpsTime is sent as "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public void InsertVehicle(UpdateVehicleJsonParam vehicle)
        {
            if (_mapHandle == 0)
            {
                return;
            }
            if (_vehiclesInMap.Contains(vehicle.Id))
            {
                return;
            }

            if (MapApi.MAP_InsertVehicle(_mapHandle, vehicle.Id) == 0)
            {
                _vehiclesInMap.Add(vehicle.Id);
                MapApi.MAP_SetVehicleName(_mapHandle, vehicle.Id, vehicle.DevName);
                MapApi.MAP_SetVehiIcon(_mapHandle, vehicle.Id, vehicle.VehicleIcon); //车图标
                MapApi.MAP_UpdateVehicleEx(_mapHandle, vehicle.Id, vehicle.Longitude.ReplaceCommaToDot(), vehicle.Latitude.ReplaceCommaToDot(),
                    vehicle.MoveDirection, vehicle.VehicleStatus, vehicle.Speed ?? "",
                    vehicle.GpsTime.ToString("yyyy-MM-dd HH:mm:ss"), vehicle.StatusDesc, vehicle.CarrayIcon); //图标

                //车辆在线且要显示菜单，无欠费
                if (vehicle.IsOnline && vehicle.ShowMenu && !vehicle.HasArrear)
                {
                    InsertVehicleMenus(vehicle);
                }
                // Records the insert position as the GPS baseline that UpdateVehicle compares
                // later updates against.
                UpdateVehicleGpsStamp(vehicle.Id, vehicle);
                if (!_vehicleIdToDevIds.ContainsKey(vehicle.Id))
                {
                    _vehicleIdToDevIds.Add(vehicle.Id, vehicle);
                }
            }
        }

        /// <summary>
        /// Adds one map menu for each action the user is permitted, checked through the permission
        /// codes below. The last argument of MAP_SetVehiMenu is true only for the menus that then
        /// get per-channel pop-up entries. ChNames must hold at least ChNum entries.
        /// </summary>
        private void InsertVehicleMenus(UpdateVehicleJsonParam vehicle)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            var playVideo = UserPrivilegeManager.Instance.HasPermission("621", "video");
            var talkBack = UserPrivilegeManager.Instance.HasPermission("623", "monitor.audio.talkback");
            var monitor = UserPrivilegeManager.Instance.HasPermission("624", "monitor.audio.audioMonitor");
            var snapShot = UserPrivilegeManager.Instance.HasPermission("625", "monitor.menus.snapshot");

            if (playVideo)
            {
                MapApi.MAP_SetVehiMenu(_mapHandle, vehicle.Id, (int)VehicleMenu.PlayVideo, ResourceHelper.FindKey("Ftp_Video"), true);
                // Pop-up ids for video play are the zero-based channel indices.
                for (int i = 0; i < vehicle.ChNum; i++)
                {
                    MapApi.MAP_SetVehiPopMenuName(_mapHandle, vehicle.Id, (int)VehicleMenu.PlayVideo, i, vehicle.ChNames[i]);
                }
            }

            if (talkBack)
            {
                MapApi.MAP_SetVehiMenu(_mapHandle, vehicle.Id, (int)VehicleMenu.TalkBack, ResourceHelper.FindKey("DevAudioTalkbackHeader"), false);
            }

            if (monitor)
            {
                MapApi.MAP_SetVehiMenu(_mapHandle, vehicle.Id, (int)VehicleMenu.Monitor, ResourceHelper.FindKey("DevAudioMonitorHeader"), true);
                // Pop-up ids for monitoring start at 1 (i + 1), unlike the video and snapshot
                // menus. The id that MapMenuClickCallback receives as nPopid for this menu is
                // therefore shifted by one.
                for (int i = 0; i < vehicle.ChNum; i++)
                {
                    MapApi.MAP_SetVehiPopMenuName(_mapHandle, vehicle.Id, (int)VehicleMenu.Monitor, i + 1, vehicle.ChNames[i]);
                }
            }

            if (snapShot)
            {
                MapApi.MAP_SetVehiMenu(_mapHandle, vehicle.Id, (int)VehicleMenu.SnapShot, ResourceHelper.FindKey("VideoForeSnap"), true);
                for (int i = 0; i < vehicle.ChNum; i++)
                {
                    MapApi.MAP_SetVehiPopMenuName(_mapHandle, vehicle.Id, (int)VehicleMenu.SnapShot, i, vehicle.ChNames[i]);
                }
            }
        }

        //删除车辆菜单，实际是把菜单设置为不显示
        private void DelVehicleMenus(UpdateVehicleJsonParam vehicle)
        {
            // Removes only the menus whose permission the user holds, mirroring what
            // InsertVehicleMenus would have added. It checks permissions through the
            // single-argument HasPermission overload.
            if (_mapHandle == 0)
            {
                return;
            }

            var playVideo = UserPrivilegeManager.Instance.HasPermission("621");
            var talkBack = UserPrivilegeManager.Instance.HasPermission("623");
            var monitor = UserPrivilegeManager.Instance.HasPermission("624");
            var snapShot = UserPrivilegeManager.Instance.HasPermission("625");

            if (playVideo)
            {
                MapApi.MAP_DelVehiMenu(_mapHandle, vehicle.Id, (int)VehicleMenu.PlayVideo);
            }
            if (talkBack)
            {
                MapApi.MAP_DelVehiMenu(_mapHandle, vehicle.Id, (int)VehicleMenu.TalkBack);
            }
            if (monitor)
            {
                MapApi.MAP_DelVehiMenu(_mapHandle, vehicle.Id, (int)VehicleMenu.Monitor);
            }
            if (snapShot)
            {
                MapApi.MAP_DelVehiMenu(_mapHandle, vehicle.Id, (int)VehicleMenu.SnapShot);
            }
        }

        /// <summary>
        /// Rebuilds the menus of a vehicle already on the map from a DeviceModel. Existing menus
        /// are removed first, so a change in permissions or channel list replaces the old entries
        /// instead of adding to them. Channels must hold at least ChannelNum names.
        /// </summary>
        public void InsertVehicleMenus(DeviceModel vehicle)
        {
            if (_mapHandle == 0)
            {
                return;
            }
            if (!_vehiclesInMap.Contains(vehicle.nID))
            {
                return;
            }

            //更新表格，子线程也会调用，把调用修改为异步方式
            DeleteVehicleMenus(vehicle.nID);
            var playVideo = UserPrivilegeManager.Instance.HasPermission("621", "video");
            var talkBack = UserPrivilegeManager.Instance.HasPermission("623", "monitor.audio.talkback");
            var monitor = UserPrivilegeManager.Instance.HasPermission("624", "monitor.audio.audioMonitor");
            var snapShot = UserPrivilegeManager.Instance.HasPermission("625", "monitor.menus.snapshot");

            if (playVideo)
            {
                MapApi.MAP_SetVehiMenu(_mapHandle, vehicle.nID, (int)VehicleMenu.PlayVideo, ResourceHelper.FindKey("Ftp_Video"), true);

                for (int i = 0; i < vehicle.ChannelNum; i++)
                {
                    MapApi.MAP_SetVehiPopMenuName(_mapHandle, vehicle.nID, (int)VehicleMenu.PlayVideo, i, vehicle.Channels[i]);
                }
            }

            if (talkBack)
            {
                MapApi.MAP_SetVehiMenu(_mapHandle, vehicle.nID, (int)VehicleMenu.TalkBack, ResourceHelper.FindKey("DevAudioTalkbackHeader"), false);
            }

            if (monitor)
            {
                MapApi.MAP_SetVehiMenu(_mapHandle, vehicle.nID, (int)VehicleMenu.Monitor, ResourceHelper.FindKey("DevAudioMonitorHeader"), true);

                for (int i = 0; i < vehicle.ChannelNum; i++)
                {
                    MapApi.MAP_SetVehiPopMenuName(_mapHandle, vehicle.nID, (int)VehicleMenu.Monitor, i + 1, vehicle.Channels[i]);
                }
            }

            if (snapShot)
            {
                MapApi.MAP_SetVehiMenu(_mapHandle, vehicle.nID, (int)VehicleMenu.SnapShot, ResourceHelper.FindKey("VideoForeSnap"), true);
                for (int i = 0; i < vehicle.ChannelNum; i++)
                {
                    MapApi.MAP_SetVehiPopMenuName(_mapHandle, vehicle.nID, (int)VehicleMenu.SnapShot, i, vehicle.Channels[i]);
                }
            }
        }

        /// <summary>
        /// Removes the permitted menus of a vehicle that is on the map. UpdateVehicle calls it when
        /// a vehicle is in arrears, and the DeviceModel overload of InsertVehicleMenus calls it
        /// before rebuilding.
        /// </summary>
        public void DeleteVehicleMenus(int id)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            if (!_vehiclesInMap.Contains(id))
            {
                return;
            }

            var playVideo = UserPrivilegeManager.Instance.HasPermission("621");
            var talkBack = UserPrivilegeManager.Instance.HasPermission("623");
            var monitor = UserPrivilegeManager.Instance.HasPermission("624");
            var snapShot = UserPrivilegeManager.Instance.HasPermission("625");

            if (playVideo)
            {
                MapApi.MAP_DelVehiMenu(_mapHandle, id, (int)VehicleMenu.PlayVideo);
            }
            if (talkBack)
            {
                MapApi.MAP_DelVehiMenu(_mapHandle, id, (int)VehicleMenu.TalkBack);
            }
            if (monitor)
            {
                MapApi.MAP_DelVehiMenu(_mapHandle, id, (int)VehicleMenu.Monitor);
            }
            if (snapShot)
            {
                MapApi.MAP_DelVehiMenu(_mapHandle, id, (int)VehicleMenu.SnapShot);
            }
        }

        /// <summary>
        /// Applies each update in list order through UpdateVehicle, which inserts any vehicle not
        /// yet on the map.
        /// </summary>
        public void UpdateVehicles(List<UpdateVehicleJsonParam> vehicles)
        {
            if (_mapHandle == 0)
            {
                return;
            }
            if (vehicles == null)
            {
                return;
            }
            vehicles.ForEach(UpdateVehicle);

            RegisterPosition(vehicles);
        }

        /// <summary>
        /// Moves a vehicle already on the map, or inserts it if it is new. If the incoming GpsTime
        /// equals the stored one, the incoming position is overwritten on the caller's own object
        /// with the stored coordinates before drawing. Example: stored 10:00:00 at P and incoming
        /// 10:00:00 at Q means the vehicle stays drawn at P. Arrears remove the menus after the
        /// move.
        /// </summary>
        public void UpdateVehicle(UpdateVehicleJsonParam vehicle)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            if (_vehiclesInMap.Contains(vehicle.Id))
            {
                lock (_vehicleGpsStamps)
                {
                    if (_vehicleGpsStamps.ContainsKey(vehicle.Id))
                    {
                        if (_vehicleGpsStamps[vehicle.Id].GpsTime == vehicle.GpsTime)
                        {
                            //gps时间一致，用不同的位置信息不进行任何操作,需要用之前的位置
                            vehicle.Longitude = _vehicleGpsStamps[vehicle.Id].Longitude;
                            vehicle.Latitude = _vehicleGpsStamps[vehicle.Id].Latitude;
                        }
                    }
                }
                MapApi.MAP_UpdateVehicleEx(_mapHandle, vehicle.Id, vehicle.Longitude.ReplaceCommaToDot(), vehicle.Latitude.ReplaceCommaToDot(),
                    vehicle.MoveDirection, vehicle.VehicleStatus, vehicle.Speed ?? "", vehicle.GpsTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    vehicle.StatusDesc, vehicle.CarrayIcon);

                // Only a strictly newer GpsTime replaces the stored snapshot, so an equal or older
                // update leaves the baseline unchanged.
                UpdateVehicleGpsStamp(vehicle.Id, vehicle);
                if (vehicle.HasArrear)
                {
                    DeleteVehicleMenus(vehicle.Id);
                }
            }
            else
            {
                InsertVehicle(vehicle);
                // Centring is done only on first insert. Later updates with SelectCenter set do
                // not move the view.
                if (vehicle.SelectCenter)
                {
                    LocateVehicle(vehicle.Id);
                }
            }
        }

        /// <summary>
        /// Holds the lock on _vehiclesInMap for the whole batch. Other methods in this control read
        /// and write the list without taking this lock.
        /// </summary>
        public void DeleteVehicles(List<int> vehicleIds)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            if (vehicleIds == null)
            {
                return;
            }
            lock (_vehiclesInMap)
            {
                vehicleIds.ForEach(DeleteVehicle);
            }
        }

        /// <summary>
        /// The id leaves the cache only when the native delete returns 0. The entries in
        /// _vehicleIdToDevIds and _vehicleGpsStamps stay.
        /// </summary>
        public void DeleteVehicle(int vehicleId)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            if (!_vehiclesInMap.Contains(vehicleId))
            {
                return;
            }

            if (MapApi.MAP_DeleteVehicle(_mapHandle, vehicleId) == 0)
            {
                _vehiclesInMap.Remove(vehicleId);
            }
        }

        /// <summary>
        /// Select and centre are posted to the control's UI thread with BeginInvoke, so this
        /// returns before the map has moved. The control's window handle must already exist.
        /// </summary>
        public void LocateVehicle(int vehicleId)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            if (!_vehiclesInMap.Contains(vehicleId))
            {
                return;
            }

            //Bug--SDK更新之后，MAP_SelectVehicle在中文版本的系统语言中会抛出异常
            BeginInvoke(new Action(() => MapApi.MAP_SelectVehicle(_mapHandle, vehicleId)));
        }

        /// <summary>
        /// Unlike the other vehicle calls, this does not check _vehiclesInMap and passes any id
        /// straight to the map.
        /// </summary>
        public void UpdateVehicleIcon(int id, int vehicleIcon)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            MapApi.MAP_SetVehiIcon(_mapHandle, id, vehicleIcon);
        }

        #endregion

        #region manage cluster

        /// <summary>
        /// Refreshes clustering only when MAP_IsClusterEnable returns 0. The timer calls this every
        /// ten seconds.
        /// </summary>
        public void UpdateCluster()
        {
            if (_mapHandle == 0)
            {
                return;
            }
            if (MapApi.MAP_IsClusterEnable(_mapHandle) == 0)
            {
                MapApi.MAP_UpdateCluster(_mapHandle);
            }
        }

        #endregion

        #region map tool bar manage

        /// <summary>
        /// Applies the same Show flag to every listed toolbar item.
        /// </summary>
        public void ShowToolBar(ShowToolBarEventParam data)
        {
            if (_mapHandle == 0)
            {
                return;
            }
            data.MenuItemIds.ForEach(id => MapApi.MAP_ShowToolbar(_mapHandle, id, data.Show));
        }

        /// <summary>
        /// For the full-screen item, Show true means the map is not in full screen. For example,
        /// Show false sets _isFullScreen to true.
        /// </summary>
        public void ChangeToolBar(ShowToolBarEventParam data)
        {
            if (_mapHandle == 0)
            {
                return;
            }
            data.MenuItemIds.ForEach(id =>
            {
                MapApi.MAP_ChangeToolbar(_mapHandle, id, data.Show);
                if (id == (int)ToolBarMenu.FullScreen)
                {
                    _isFullScreen = !data.Show;
                }
            });
        }

        #endregion

        #region map marker

        /// <summary>
        /// Draws a marker, or updates it if its id is already cached; this is how repeated requests
        /// for the same marker reuse one native marker. A new native marker is cached only when
        /// MAP_InsertMarker returns 0, and UpdateMarker then sets its content, selection and zoom.
        /// </summary>
        public void InsertMarker(MarkerJsonModel marker)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            if (marker == null)
            {
                return;
            }

            //告警列表转到监控界面，实际上是新打开了一个视频窗口
            if (_markersInMap.ContainsKey(marker.MarkerId))
            {
                UpdateMarker(marker, _markersInMap[marker.MarkerId]);
                return;
            }

            int markerHandle = 0;
            if (MapApi.MAP_InsertMarker(_mapHandle, ref markerHandle) == 0)
            {
                if (!_markersInMap.ContainsKey(marker.MarkerId))
                {
                    _markersInMap.Add(marker.MarkerId, markerHandle);
                }
                UpdateMarker(marker, markerHandle);
            }
        }

        /// <summary>
        /// Zoom levels of zero or below leave the current zoom unchanged. The map handle is not
        /// checked here.
        /// </summary>
        public void ZoomMap(MarkerJsonModel marker)
        {
            if (marker.ZoomLevel > 0)
            {
                MapApi.MAP_SetZoomLevel(_mapHandle, marker.ZoomLevel);
            }
        }

        /// <summary>
        /// Creates an empty native marker but does not cache it. The map and marker handles are
        /// published in AddMapLineFromTrackEvent so that a subscriber can shape the line. A failed
        /// insert publishes nothing.
        /// </summary>
        public void AddLineMarkerFromTrack(MarkerJsonModel marker)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            int markerHandle = 0;
            //MAP_InsertMarker: Any newly created marker can be changed only according to its handle, not id.
            if (MapApi.MAP_InsertMarker(_mapHandle, ref markerHandle) == 0)
            {
                marker.MarkerHandle = markerHandle;
                marker.MapHandle = _mapHandle;
                _eventAggregator.GetEvent<AddMapLineFromTrackEvent>().Publish(marker);
            }
        }

        /// <summary>
        /// The cache entry is removed only when the native delete returns 0, so a failed delete can
        /// be retried with the same id.
        /// </summary>
        public void RemoveMarker(uint markerId)
        {
            if (_mapHandle == 0)
            {
                return;
            }
            if (_markersInMap.ContainsKey(markerId))
            {
                if (MapApi.MAP_DeleteMarker(_mapHandle, _markersInMap[markerId]) == 0)
                {
                    _markersInMap.Remove(markerId);
                }
            }
        }

        /// <summary>
        /// Ids that are not in the cache are ignored.
        /// </summary>
        public void SelectMarker(uint markerId)
        {
            if (_mapHandle == 0)
            {
                return;
            }

            if (_markersInMap.ContainsKey(markerId))
            {
                MapApi.MAP_SelectMarker(_mapHandle, _markersInMap[markerId]);
            }
        }

        /// <summary>
        /// Lets code that made a marker from a published handle record its id. A duplicate id keeps
        /// its first handle.
        /// </summary>
        public void AddNewMarkerToCache(uint markerId, int markerHandle)
        {
            if (!_markersInMap.ContainsKey(markerId))
            {
                _markersInMap.Add(markerId, markerHandle);
            }
        }

        #endregion

        #region map track

        /// <summary>
        /// Draws a whole track in one pass, and only when no track exists yet. Track marker 999999
        /// is the one UpdateAlarmTrackPoint moves later. Points are pushed in list order and drawn
        /// once at the end.
        /// </summary>
        public void DrawAlarmTrack(List<AlarmTrackData> points)
        {
            if (points == null || !points.Any() || _trackHandle != 0)
            {
                return;
            }
            MapApi.MAP_TKInsertTrack(_mapHandle, ref _trackHandle);
            MapApi.MAP_TKInsertMarker(_trackHandle, 999999, 1);
            MapApi.MAP_TKSetTrackColor(_trackHandle, "00FF00");

            points.ForEach(v =>
            {
                MapApi.MAP_TKPushPoint(_trackHandle, v.Longitude, v.Latitude);
                Console.WriteLine("lat:" + v.Latitude + " lng:" + v.Longitude);
            });
            MapApi.MAP_TKDrawPoint(_trackHandle);
        }

        /// <summary>
        /// Pairs latitudes and longitudes by index and drops the surplus of the longer list.
        /// Example: five latitudes and three longitudes give three points. MAP_TKPushPoint takes
        /// longitude first. The call is refused while a track already exists.
        /// </summary>
        public void DrawTrackLine(List<string> latitudes, List<string> longitudes)
        {
            if (!latitudes.Any() || !longitudes.Any() || _trackHandle != 0)
            {
                return;
            }

            MapApi.MAP_TKInsertTrack(_mapHandle, ref _trackHandle);
            MapApi.MAP_TKInsertMarker(_trackHandle, 999999, 1);
            MapApi.MAP_TKSetTrackColor(_trackHandle, "00FF00");
            var count = Math.Min(latitudes.Count, longitudes.Count);

            for (int i = 0; i < count; i++)
            {
                MapApi.MAP_TKPushPoint(_trackHandle, longitudes[i], latitudes[i]);
            }

            MapApi.MAP_TKDrawPoint(_trackHandle);
        }

        /// <summary>
        /// Deletes the current track first, so the _trackHandle check below always passes and the
        /// new line replaces the old one. Two empty lists leave no track at all.
        /// </summary>
        public void UpdateTrackLine(List<string> latitudes, List<string> longitudes)
        {
            DeleteTrack();
            if (!latitudes.Any() || !longitudes.Any() || _trackHandle != 0)
            {
                return;
            }

            MapApi.MAP_TKInsertTrack(_mapHandle, ref _trackHandle);
            MapApi.MAP_TKInsertMarker(_trackHandle, 999999, 1);
            MapApi.MAP_TKSetTrackColor(_trackHandle, "00FF00");
            var count = Math.Min(latitudes.Count, longitudes.Count);

            for (int i = 0; i < count; i++)
            {
                MapApi.MAP_TKPushPoint(_trackHandle, longitudes[i], latitudes[i]);
            }

            MapApi.MAP_TKDrawPoint(_trackHandle);
        }

        /// <summary>
        /// Appends one point to the track and creates the track on the first valid point. Only the
        /// exact strings "0" and "0" are filtered out, so a value such as "0.0" is still drawn. The
        /// track is redrawn after every point.
        /// </summary>
        public void DrawAlarmTrack(AlarmTrackData points)
        {
            if (_mapHandle == 0 || points == null
                || (points.Longitude == "0" && points.Latitude == "0"))
            {
                return;
            }
            if (_trackHandle == 0)
            {
                MapApi.MAP_TKInsertTrack(_mapHandle, ref _trackHandle);
                MapApi.MAP_TKInsertMarker(_trackHandle, 999999, 1);
                MapApi.MAP_TKSetTrackColor(_trackHandle, "00FF00");
            }

            MapApi.MAP_TKPushPoint(_trackHandle, points.Longitude, points.Latitude);
            Console.WriteLine("lat:" + points.Latitude + " lng:" + points.Longitude);
            MapApi.MAP_TKDrawPoint(_trackHandle);
        }

        /// <summary>
        /// Deleting when no track exists does nothing. Resetting the handle to zero lets the
        /// drawing methods create a new track.
        /// </summary>
        public void DeleteTrack()
        {
            if (_trackHandle != 0)
            {
                MapApi.MAP_TKDeleteTrack(_trackHandle);
                _trackHandle = 0;
            }
        }

        /// <summary>
        /// Moves track marker 999999, which every track-creating method inserts. Without a track
        /// this does nothing.
        /// </summary>
        public void UpdateAlarmTrackPoint(TrackModel track)
        {
            if (_trackHandle == 0)
            {
                return;
            }

            MapApi.MAP_TKUpdateMarker(_trackHandle, 999999, track.VehicleNo, track.Longitude.ReplaceCommaToDot(),
                    track.Latitude.ReplaceCommaToDot(), track.VehiDirection, track.VehicleStatus, "", track.VehicleDesc, true, track.Spd,
                    track.GpsTime.ToString("yyyy-MM-dd HH:mm:ss"));
        }
        #endregion

        #region private methods

        /// <summary>
        /// Sets a ten-second interval and attaches the handler only. The timer starts in
        /// EnableCluster.
        /// </summary>
        private void InitClusterTimer()
        {
            _mapCluster.Interval = TimeSpan.FromSeconds(10);
            _mapCluster.Tick += mapCluster_Tick;
        }

        private void mapCluster_Tick(object sender, EventArgs e)
        {
            UpdateCluster();
        }

        /// <summary>
        /// Native marker callback. The three strings arrive as null-terminated UTF-16 text.
        /// nMarkerType selects the action, and most branches return after handling. Types 18, 21
        /// and 28 fall through to the later checks, which cannot match the same value. Types that
        /// no branch handles are ignored.
        /// </summary>
        private void MapMarkerCallback(int nMarkerType, IntPtr szJingDu, IntPtr szWeiDu, IntPtr szColor, IntPtr pUsr)
        {
            var jingdu = ReadUnicodeStrFromPtr(szJingDu);
            var weidu = ReadUnicodeStrFromPtr(szWeiDu);
            var color = ReadUnicodeStrFromPtr(szColor);

            // Encoding.Unicode is UTF-16 little-endian, which matches the byte pairs that
            // ReadUnicodeStrFromPtr collects.
            var latitude = Encoding.Unicode.GetString(weidu);
            var longitude = Encoding.Unicode.GetString(jingdu);
            var extraData = Encoding.Unicode.GetString(color);

            // These marker-creating types are all handled by AddMarkerCallback, which blocks this
            // callback until StopBlockMapCallback is called.
            if (nMarkerType == 2  // 新增设备
                || nMarkerType == 3 //多设备
                ||  nMarkerType == 9 //行政区域多设备

                || nMarkerType == 1 // 车辆详情
                || nMarkerType == 10) //新增区域对话框
            {
                AddMarkerCallback(nMarkerType, latitude, longitude, extraData);
                return;
            }

            if (nMarkerType == 4) //范围查询车辆
            {
                SearchVehicleCallback(latitude, longitude);
                return;
            }

            if (nMarkerType == 5) //全屏模式响应
            {
                FullScreenCallback();
                return;
            }

            if (nMarkerType == (int)MapCallBackType.MakerClick)
            {
                MarkerCenterCallback(latitude, longitude, extraData);
                return;
            }

            if (nMarkerType == 8)
            {
                return;
            }

            //双击车辆
            if (nMarkerType == 102)
            {
                //为什么监控可以，但到了这里要强行转成int？为了区分告警推送还是车辆双击
                //清单也只是填了一个int.使用Id吧
                int vehicleId;
                // Only a monitor map reacts. extraData must parse as a vehicle id that has a GPS
                // snapshot, and otherwise the double click is ignored.
                if (_isMonitor && int.TryParse(extraData, out vehicleId) && _vehicleGpsStamps.ContainsKey(vehicleId))
                {
                    _eventAggregator.GetEvent<SetMonitorVehicleEvent>().Publish(_vehicleGpsStamps[vehicleId].DevId);
                }
                return;
            }
            if (nMarkerType == 19)
            {
                //区域类型搜索的三个参数 西经158.895800 东经159.116762 北纬55.022840 南纬54.929000 id
                //查询表格的设备
                SearchVehicleCallback(latitude, longitude, true);
                return;
            }

            // Types 18 and 21 store the pixel ranges now and capture after a delay; they differ
            // only in the flag passed on.
            if (nMarkerType == 18)
            {
                _posx = longitude;
                _posy = latitude;
                DoCapture(false);
            }

            if (nMarkerType == 21)
            {
                //区域截图
                _posx = longitude;
                _posy = latitude;
                DoCapture(true);
            }
            // Only the cache entry is dropped here; no MapApi delete call is made. An unknown
            // handle maps to id 0 and is ignored.
            if (nMarkerType == 28) //删除地图标记
            {
                int markerHandle;
                if (int.TryParse(extraData, out markerHandle))
                {
                    var id = GetMarkerIdByHandle(markerHandle);
                    if (id == 0)
                    {
                        return;
                    }
                    _markersInMap.Remove(id);
                }
            }

            //编辑完成
            if (nMarkerType == 105)
            {
                // extraData has the form "handle[,radius]". Example: "12,250.7" resolves handle 12
                // and publishes a radius of 251, since Convert.ToUInt32 rounds the double 250.7.
                // Any parse failure inside the UI-thread block is swallowed, and no event is
                // published.
                var splits = extraData.Split(',');
                if (splits.Length == 0)
                {
                    return;
                }
                // Posts the work to the UI thread, so the lookup and the publish happen after this
                // callback has returned.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    int markerHandle;
                    if (int.TryParse(splits[0], out markerHandle))
                    {
                        //查询时有不在点列表里的情况出现
                        try
                        {
                            var markerId = GetMarkerIdByHandle(markerHandle);
                            if (markerId == 0) //markerId为0，表示记录不存在,但是这里取的是markerHandle，而且会变化，不能缓存
                            {
                                return;
                            }
                            _eventAggregator.GetEvent<EditMarkerCompletedEvent>().Publish(new EditMarkerCompletedEventParam
                            {
                                MarkerId = markerId,
                                Latitude = latitude,
                                Longitude = longitude,
                                Radius = (splits.Length >= 2 ? Convert.ToUInt32(Convert.ToDouble(splits[1], CultureInfo.InvariantCulture)) : 0)
                            });
                        }
                        catch
                        {
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Linear reverse lookup of a marker id from its native handle. If several ids share a
        /// handle, the last one enumerated wins. Zero means not found, so a marker cached under id
        /// 0 cannot be told apart from a missing one.
        /// </summary>
        private uint GetMarkerIdByHandle(int markerHandle)
        {
            uint id = 0;
            foreach (var o in _markersInMap)
            {
                if (o.Value == markerHandle)
                {
                    id = o.Key;
                }
            }
            return id;
        }
        /// <summary>
        /// async void: waits 1.5 seconds without blocking, then runs the capture on the UI thread.
        /// </summary>
        private async void DoCapture(bool isAreaCapture)
        {
            await Task.Delay(TimeSpan.FromSeconds(1.5));
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                CaptureCallback(isAreaCapture);
            });
        }

        /// <summary>
        /// Screenshots a rectangle of the map. _posx and _posy hold "a,b" integer pixel offsets
        /// from the control's window, so decimal strings make int.Parse throw. Example: posx
        /// "100,400" and posy "50,250" give a 300x200 bitmap copied from (Left+100, Top+50+70). The
        /// copy origin uses the first value of each pair, while the size uses their absolute
        /// difference. Zero width or height makes Bitmap throw.
        /// </summary>
        private void CaptureCallback(bool isAreaCapture = false)
        {
            //区域类型查询的范围  "105.452743,105.441773" X轴  "41.488673,41.475545" 
            //东经 X轴大的那个 +  西经unicode转换成ansi 跟 Y轴
            string posx = _posx;// 东经 + 西经
            string posy = _posy;// 北纬 +南纬

            string[] divideXstring = posx.Split(',');
            string[] divideYstring = posy.Split(',');

            //东经
            int xmax = int.Parse(divideXstring[1]);
            //西经
            int xmin = int.Parse(divideXstring[0]);

            int YArea1 = int.Parse(divideYstring[0]);

            int YArea2 = int.Parse(divideYstring[1]);


            //X轴长度
            int x = Math.Abs(xmax - xmin);
            int windowheightoffset = 0;

            //Y轴长度
            int y = Math.Abs(YArea2 - YArea1 - windowheightoffset);

            Bitmap bmp = new Bitmap(x, y);
            Graphics g = Graphics.FromImage(bmp);
            Win32Api.RECT rect;
            Win32Api.GetWindowRect(Handle, out rect);
            //截取地图的内容,截取1.0接口 左上角坐标  左上角地图坐标 右下角坐标进行截取  减去边距横纵坐标 bmp.size 图像的宽度和高度
            g.CopyFromScreen(new Point(rect.Left + xmin, rect.Top + YArea1 + 70), new Point(0, 0), bmp.Size);
            //将截取的内容保存为bmp图形
            //存储文件弹出窗口
            SaveFileDialog savefile = new SaveFileDialog
            {
                FileName = $"{ResourceHelper.FindKey("ScreenShot")}{DateTime.Now:yyyyMMddHHmmss}",
                CheckFileExists = false
            };

            savefile.Filter = @"bmp|*.bmp|jpg|*.jpg|gif|*.gif";
            // Writes the file and shows the success tip only when the dialog is not cancelled.
            if (savefile.ShowDialog() != DialogResult.Cancel)
            {
                bmp.Save(savefile.FileName);
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                {
                    Message = ResourceHelper.FindKey("SaveSuccess"),
                });
            }
            g.Dispose();
        }

        /// <summary>
        /// Native vehicle-menu callback. nMenuid selects play video (0), talk-back, monitor or
        /// snapshot, and nPopid is the pop-up id set in InsertVehicleMenus. The vehicle is looked
        /// up in _vehicleIdToDevIds through its indexer, so an id that was never inserted throws.
        /// </summary>
        private void MapMenuClickCallback(int nVehiId, int nMenuid, int nPopid, IntPtr pUsr)
        {
            if (nMenuid == 0)
            {
                //参数为设备ID
                var device = DeviceManager.Instance.GetDevice(_vehicleIdToDevIds[nVehiId].DevId);
                if (device == null)
                {
                    return;
                }
                // A device with privacy channels blocks video play on a protected channel unless
                // HasRightsToViewPrivacyChannels allows it. In that case the user sees a no-rights
                // tip and nothing plays.
                if (device.PrivacyChannels.HasValue && !HasRightsToViewPrivacyChannels(nPopid, device))
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("UsrHasNoRights")
                    });
                    return;
                }

                //地图点击
                int index;
                // A non-numeric VideoParaHelper.Steam leaves the index at 0, because the TryParse
                // result is ignored.
                int.TryParse(VideoParaHelper.Steam, out index);

                _eventAggregator.GetEvent<ExpandRightSideBarEvent>().Publish(true);

                VideoCmdEnum cmd = VideoCmdEnum.StartTreeDoubleClick;
                _eventAggregator.GetEvent<PlayVideoFromMapMenuEvent>().Publish(new VideoCmdModel
                {
                    Cmd = cmd,
                    Parameter = new PlayInfoModel
                    {
                        DevID = _vehicleIdToDevIds[nVehiId].DevId,
                        Channel = nPopid,
                        SteamMode = index,
                        IsDoubleClickGroup = true,
                        Ticks = DateTime.Now.Ticks
                    }
                });
            }
            else if (nMenuid == 1)//对讲
            {
                _eventAggregator.GetEvent<StartAudioFromMapMenuEvent>().Publish(_vehicleIdToDevIds[nVehiId].DevId);
            }
            else if (nMenuid == 2)//监听
            {
                _eventAggregator.GetEvent<StartMonitorFromMapMenuEvent>().Publish(new StartMonitorFromMapMenuEventParam()
                {
                    ChannelIndex = nPopid,
                    DevId = _vehicleIdToDevIds[nVehiId].DevId
                });
            }
            else if (nMenuid == 3)//抓拍
            {
                var device = DeviceManager.Instance.GetDevice(_vehicleIdToDevIds[nVehiId].DevId);
                if (device == null)
                {
                    return;
                }
                // ChNames is indexed by nPopid, which for snapshot menus was registered as the
                // zero-based channel index.
                _eventAggregator.GetEvent<SnapShotEvent>().Publish(new SnapShotParamModel
                {
                    DevId = _vehicleIdToDevIds[nVehiId].DevId,
                    DevName = _vehicleIdToDevIds[nVehiId].DevName,
                    ChannelName = _vehicleIdToDevIds[nVehiId].ChNames[nPopid],
                    ChannelIndex = nPopid,
                    IsJtDev = device.IsJtDev
                });
            }
        }

        /// <summary>
        /// Allowed when the channel has no privacy flag, or the user holds permission "151", or
        /// UsrLevel is 0.
        /// </summary>
        private bool HasRightsToViewPrivacyChannels(int i, DeviceModel device)
        {
            return !device.PrivacyChannels.ChannelEnable(i) || UserPrivilegeManager.Instance.HasPermission("151") || UserPrivilegeManager.Instance.UsrLevel == 0;
        }


        /// <summary>
        /// Collects the 2-byte units from the pointer until the first unit whose two bytes are both
        /// zero, and returns them without that terminator. Example: bytes 41 00 42 00 00 00 give
        /// [41, 00, 42, 00], which decodes to "AB". The pointer must be non-null and terminated.
        /// </summary>
        private byte[] ReadUnicodeStrFromPtr(IntPtr pointer)
        {
            var dByte = new List<byte>();
            unsafe
            {
                var bytes = (byte*)pointer.ToPointer();
                int i = 0;
                while (true)
                {
                    var tmpbLeft = bytes[i * 2];
                    var tmpbRight = (bytes + 2 * i)[1];
                    if (tmpbLeft == 0 && tmpbRight == 0)
                    {
                        break;
                    }
                    dByte.Add(tmpbLeft);
                    dByte.Add(tmpbRight);
                    i++;
                }
            }
            return dByte.ToArray();
        }

        private void AddMarkerCallback(int nMarkerType, string latitude, string longitude, string color)
        {
            // Runs on the thread that invoked the native callback. On a successful insert it
            // builds the model, posts AddMarkerEvent to the UI thread and then waits. If the
            // insert fails, only a warning popup is shown.
            if (MapApi.MAP_InsertMarker(_mapHandle, ref _markerHandle) == 0)
            {
                var markerModel = new MarkerJsonModel
                {
                    MapHandle = _mapHandle,
                    MarkerHandle = _markerHandle,
                    Longitude = longitude,
                    Latitude = latitude,
                    ZoomMapType = AppHelper.Instance.GetMapType(),
                    MarkerColor = nMarkerType == 10 ? "FF0000" : color,
                    MarkerType = nMarkerType,
                    Radius = (nMarkerType == 10
                                    ? Convert.ToUInt32(color.ToDouble(), CultureInfo.InvariantCulture) // 圆形半径
                                    : 0)
                };

                // The flag is set before the event is posted, so a StopBlockMapCallback from the
                // handler cannot be lost by running before the wait starts.
                _blockMapCallback = true;
                // Allocates a 4-byte unmanaged buffer for MAP_GetZoomLevel to write an int into,
                // and frees it as soon as the value has been read.
                IntPtr intPtr = Marshal.AllocHGlobal(4);
                MapApi.MAP_GetZoomLevel(_mapHandle, intPtr);
                var zoolLevel = intPtr.IntPtrToStruct<int>();
                Marshal.FreeHGlobal(intPtr);

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    markerModel.ZoomLevel = zoolLevel;
                    _eventAggregator.GetEvent<AddMarkerEvent>().Publish(markerModel);
                });

                // Keeps the native callback from returning until the UI has handled AddMarkerEvent
                // and called StopBlockMapCallback, checking every 10 ms.
                while (_blockMapCallback)
                {
                    Thread.Sleep(10);
                }
            }
            else
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.Message,
                    Vm = new SimplePopupDialogViewModel
                    {
                        Title = ResourceHelper.FindKey("WarningTitle"),
                        Message = ResourceHelper.FindKey("AddMarkerFailed"),
                    }
                });
            }
        }
        /// <summary>
        /// Latitude is read as "south,north" and longitude as "first,second". The Min/Max calls
        /// below normalise the order, so a swapped pair still gives a valid box. Example: longitude
        /// "159.116762,158.895800" gives jindumax 159.116762 and jindumin 158.8958. Fewer than two
        /// parts throws IndexOutOfRangeException, and double.Parse uses the invariant culture.
        /// </summary>
        private void SearchVehicleCallback(string latitude, string longitude, bool isSearchCurrent = false)
        {
            double weiduMax = double.Parse(latitude.Split(',')[1], CultureInfo.InvariantCulture); //北纬
            double weiduMin = double.Parse(latitude.Split(',')[0], CultureInfo.InvariantCulture); //南纬

            var longitudeMax = double.Parse(longitude.Split(',')[0], CultureInfo.InvariantCulture); //东经
            var longitudeMin = double.Parse(longitude.Split(',')[1], CultureInfo.InvariantCulture); //西经

            // The original comma-separated strings are passed along unchanged, alongside the
            // parsed and ordered bounds.
            var rectModel = new MapRectangleModel
            {
                jindu = longitude,
                weidu = latitude,
                jindumax = Math.Max(longitudeMin, longitudeMax),
                jindumin = Math.Min(longitudeMin, longitudeMax),
                weidumax = Math.Max(weiduMax, weiduMin),
                weidumin = Math.Min(weiduMax, weiduMin),
                nMarkerType = 0  //地图区域类型 searchdialog设置为0不是自定义类型 弹出自定义查询窗口
            };
            // Type 19 sets isSearchCurrent and opens the current-page search window. Type 4 opens
            // the general area search window.
            if (isSearchCurrent) //当前页查询
            {
                _eventAggregator.GetEvent<ShowMapAreaSearchCurrentWindowEvent>().Publish(rectModel);
            }
            else
            {
                _eventAggregator.GetEvent<ShowMapAreaSearchWindowEvent>().Publish(rectModel);
            }
        }

        //地图全屏按钮响应回调
        private void FullScreenCallback()
        {
            // The toggle runs before the publish, so subscribers receive the new state. Example:
            // false becomes true, and true is published.
            RefreshMapToolBarFullScreenStatus();
            _eventAggregator.GetEvent<MapFullScreenEvent>().Publish(_isFullScreen);
        }

        /// <summary>
        /// Offers to save the clicked point as the user's default map centre. Coordinates are
        /// scaled back to the millionths that InitMap expects, and the color string carries the
        /// zoom level. Example: lng "116.397128" gives Longitude 116397128. A zoom string that is
        /// not an integer throws FormatException before any popup appears.
        /// </summary>
        private void MarkerCenterCallback(string lat, string lng, string color)
        {
            var longitude = lng.ToDouble();
            var latitude = lat.ToDouble();

            var config = new UserMapConfigModel
            {
                MapType = _mapType,
                Longitude = Convert.ToInt32(longitude * 1000000, CultureInfo.InvariantCulture),
                Latitude = Convert.ToInt32(latitude * 1000000, CultureInfo.InvariantCulture),
                Zoom = Convert.ToInt32(color, CultureInfo.InvariantCulture)
            };

            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel
                {
                    Title = ResourceHelper.FindKey("MessageTitle"),
                    Message = ResourceHelper.FindKey("SaveMapCenterTip"),
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        // Runs only when the user confirms. The stored config takes the new values
                        // and is then saved.
                        UserHelper.Instance.GetUserMapConfig().MemberClone(config);
                        UserHelper.Instance.SaveUserMapConfig();

                        _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                        {
                            Message = ResourceHelper.FindKey("SaveMapCenterSuccessTip"),
                        });
                    })
                },
                WindowType = PopupWindowType.Message
            });
        }

        /// <summary>
        /// The first snapshot for an id stores the given object itself. Later calls copy into it
        /// only when GpsTime is strictly newer. Example: 10:00:05 replaces 10:00:00, while 09:59:59
        /// or 10:00:00 is ignored.
        /// </summary>
        private void UpdateVehicleGpsStamp(int vehicleId, UpdateVehicleJsonParam gps)
        {
            lock (_vehicleGpsStamps)
            {
                if (_vehicleGpsStamps.ContainsKey(vehicleId))
                {
                    //有更新的gps才更新，这是取消了_vehicleLatestTimes查询的修改
                    if (_vehicleGpsStamps[vehicleId].GpsTime < gps.GpsTime)
                    {
                        _vehicleGpsStamps[vehicleId].MemberClone(gps);
                    }
                }
                else
                {
                    _vehicleGpsStamps.Add(vehicleId, gps);
                }
            }
        }

        /// <summary>
        /// Sends a marker's content to the native map. Types 1, 2, 3, 9 and 10 keep their own type,
        /// type 4 is drawn as type 9, and only type 10 sends a radius. Any other type makes no
        /// native call, yet error stays 0, so selection, zoom and caching still run. A leading "#"
        /// is stripped from the colour, for example "#FF0000" becomes "FF0000".
        /// </summary>
        private void UpdateMarker(MarkerJsonModel marker, int markerHandle)
        {
            int error = 0;
            if (marker.MarkerType == 2 || marker.MarkerType == 1)
            {
                error = MapApi.MAP_UpdateMarker(_mapHandle, markerHandle, marker.MarkerType, marker.MarkerName, marker.Longitude, marker.Latitude,
                   marker.TabType, marker.MarkerColor.TrimStart('#'), marker.StatusDesc, "");
            }
            if (marker.MarkerType == 3)
            {
                error = MapApi.MAP_UpdateMarker(_mapHandle, markerHandle, marker.MarkerType, marker.MarkerName, marker.Longitude, marker.Latitude, marker.TabType,
                    marker.MarkerColor.TrimStart('#'), marker.StatusDesc, "");
            }
            if (marker.MarkerType == 9)
            {
                error = MapApi.MAP_UpdateMarker(_mapHandle, markerHandle, marker.MarkerType, marker.MarkerName, marker.Longitude, marker.Latitude, marker.TabType,
                    marker.MarkerColor.TrimStart('#'), marker.StatusDesc, "");
            }
            //搜索结果集点击列表的点
            if (marker.MarkerType == 4)
            {
                error = MapApi.MAP_UpdateMarker(_mapHandle, markerHandle, 9, marker.MarkerName, marker.Longitude, marker.Latitude, marker.TabType,
                    marker.MarkerColor.TrimStart('#'), marker.StatusDesc, "");
            }

            if (marker.MarkerType == 10)
            {
                error = MapApi.MAP_UpdateMarker(_mapHandle, markerHandle, marker.MarkerType, marker.MarkerName, marker.Longitude, marker.Latitude, marker.TabType,
                    marker.MarkerColor.TrimStart('#'), marker.StatusDesc, marker.Radius.ToString());
            }
            // After success the marker is selected unless NotAutoSelect is set, and zoomed when
            // ZoomLevel is positive. It is cached under its id unless the id is 0.
            if (error == 0)
            {
                if (!marker.NotAutoSelect)
                {
                    SelectMarker(marker.MarkerId);
                }
                ZoomMap(marker);
                if (marker.MarkerId == 0) //0表示不进行标记
                {
                    return;
                }
                //更新表格，需要缓存
                if (!_markersInMap.ContainsKey(marker.MarkerId))
                {
                    _markersInMap.Add(marker.MarkerId, markerHandle);
                }
            }
        }

        //invoke by plugin
        private void RefreshMapToolBarFullScreenStatus()
        {
            // Flips the full-screen state and passes the old state to toolbar item 5. Example:
            // when in full screen, true is sent and the flag becomes false.
            if (_isFullScreen)
            {
                //全屏显示
                MapApi.MAP_ChangeToolbar(_mapHandle, 5, true);
                _isFullScreen = false;
            }
            else
            {
                //取消全屏显示
                MapApi.MAP_ChangeToolbar(_mapHandle, 5, false);
                _isFullScreen = true;
            }
        }

        public void RegisterPosition(List<UpdateVehicleJsonParam> vehicles)
        {
        }

        #endregion
    }
}
