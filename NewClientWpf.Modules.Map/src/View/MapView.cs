/*
 * Hosts a native map control inside a WPF user control, starts it in two phases, and relays
 * application events to it. Loading runs the global MapApi setup on a thread-pool thread. It then
 * initializes the map on the UI thread and starts two timers: a one-second poll for load
 * completion and a configurable timeout. Whichever fires first ends the wait and runs
 * AfterMapLoaded, which reveals the host. Only on a real completion does it also publish a hook
 * filter handle and request online vehicles. Constructor-time subscriptions forward vehicle,
 * marker, toolbar and device-online events to the map, and a closing-shell event stops both timers
 * and frees the map.
 */
using NetworkCommonLib.Models;
using NewClientWpf.Apis;
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Map.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Runtime.CompilerServices;


namespace NewClientWpf.Modules.Map.View
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class MapView : UserControl
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;
        private readonly IJt808NetService _jt808NetService;
        private readonly AppGlobalData _appGlobalData;

        /// <summary>
        /// Set on the first Loaded event and never cleared, so map initialization runs once per
        /// instance. OnControlMapToolBar also reads it and only publishes or hides toolbar items
        /// once loading has begun.
        /// </summary>
        private bool _hasLoaded;

        /// <summary>
        /// True once the timeout timer has fired or the shell is closing. The completion poll
        /// requires it to be false, so after either event a late "load complete" result can no
        /// longer run AfterMapLoaded a second time.
        /// </summary>
        private bool _hasMapLoadTimeout;
        /// <summary>
        /// Set only by OnCloseShell; lets a completion poll that is already in flight stop the
        /// timers without touching a map that is being freed.
        /// </summary>
        private bool _receivedCloseShell;

        [ImportingConstructor]
        public MapView(IEventAggregator eventAggregator,IAppSettingService appSettingService,
            IJt808NetService jt808NetService,AppGlobalData appGlobalData)
        {
            // InitializeComponent must run first because the handlers and AfterMapLoaded use the
            // named elements map and host.
            InitializeComponent();

            this._eventAggregator = eventAggregator;
            this._appSettingService = appSettingService;
            this._jt808NetService = jt808NetService;
            this._appGlobalData = appGlobalData;
         
            // Loaded starts initialization; the Unloaded and SizeChanged handlers are attached
            // here but their bodies are empty.
            Loaded += MapView_Loaded;
            Unloaded += MapView_Unloaded;
            SizeChanged += MapView_SizeChanged;

            // The timers are only created here; InitlizeMap starts both of them once the UI-thread
            // map setup has been queued and run.
            _mapLoadTimeoutTimer = new System.Windows.Threading.DispatcherTimer();
            // The timeout length comes from AppHelper in milliseconds, unlike the fixed one-second
            // completion poll below.
            _mapLoadTimeoutTimer.Interval=TimeSpan.FromMilliseconds(AppHelper.Instance.GetMapLoadTimeoutInterval());
            _mapLoadTimeoutTimer.Tick+= _mapLoadTimeoutTimer_Tick;

            _checkMapLoadCompleteTimer = new System.Windows.Threading.DispatcherTimer();
            _checkMapLoadCompleteTimer.Interval=TimeSpan.FromSeconds(1);
            _checkMapLoadCompleteTimer.Tick += _checkMapLoadCompleteTimer_Tick;

            // Subscriptions are made in the constructor, so events published before the map
            // finishes loading can already reach the handlers.
            Subscribe();
        }

        private System.Windows.Threading.DispatcherTimer _mapLoadTimeoutTimer;
        private System.Windows.Threading.DispatcherTimer _checkMapLoadCompleteTimer;
        
        /// <summary>
        /// Polls every second after InitMap. It finishes the wait only when the map reports
        /// completion and the timeout has not already taken over.
        /// </summary>
        private void _checkMapLoadCompleteTimer_Tick(object sender, EventArgs e)
        {
            CommonHelper.LogDebug("check whether map load completed...");
            if (this.map.IsMapLoadComplete() && (!this._hasMapLoadTimeout))
            {
                // Both timers stop here so that the timeout cannot fire later and run
                // AfterMapLoaded again.
                this._checkMapLoadCompleteTimer.Stop();
                this._mapLoadTimeoutTimer.Stop();

                // A shell close can arrive between ticks; the timers are stopped above, but the
                // post-load work is skipped because OnCloseShell is freeing the map.
                if(this._receivedCloseShell)
                {
                    return;
                }

                CommonHelper.Info("init map complete...");
                AfterMapLoaded();
                   
            }
        }

        /// <summary>
        /// Fallback path when the map has not reported completion within the configured interval.
        /// It still runs AfterMapLoaded so the UI becomes usable, but with the timeout flag set.
        /// </summary>
        private void _mapLoadTimeoutTimer_Tick(object sender, EventArgs e)
        {
            _mapLoadTimeoutTimer?.Stop();
            this._checkMapLoadCompleteTimer.Stop();
            // Setting the flag before AfterMapLoaded makes that method skip the steps reserved for
            // a completed load.
            this._hasMapLoadTimeout = true;

            CommonHelper.Info("init map timeout...");

            AfterMapLoaded();
        }

        /// <summary>
        /// Shared finish step for both timer paths. Handles and toolbar state are always set up,
        /// the host is shown and the view model's busy flag is cleared.
        /// </summary>
        private void AfterMapLoaded()
        {
           
            // PositionManager is bound to the map's handle here, and OnCloseShell disposes it
            // before freeing the map.
            PositionManager.Instance.Initialize(this.map.GetMapHandle());
            AppHelper.Instance.MapMainWindowHandle = this.map.Handle.ToInt32();

            CommonHelper.LogDebug("hide map tool menus");
            // These ids are hidden first; OnControlMapToolBar(true) then shows back only the items
            // the user's permissions allow.
            this.map.HideMenus(new List<int> { 8, 20, 4, 1, 10, 3, 2, 7, 19, 18, 21, 24, 23, 17, 26 });

            OnControlMapToolBar(true);

            this.host.Visibility = Visibility.Visible;

            // DataContext is set by the imported Vm property. If it is null or not a MapViewModel,
            // clearing IsBusy is skipped.
            if ((this.DataContext as MapViewModel) != null)
            {
                ((MapViewModel)this.DataContext).IsBusy = false;
            }

            // Only on a genuine completion, not after a timeout: publishes the child-window hook
            // handle, shows the vehicle search button and asks for online vehicles to be loaded.
            if (!_hasMapLoadTimeout)
            {
                DoWin7MapSpecialHook();

                ShowVehicleSearchBtnAccordingToJt();

                this._eventAggregator.GetEvent<LoadOnlineVehiclesEvent>().Publish("Map");
            }

            // Runs on both paths, so the second-screen window is requested even after a timeout.
            if (AppHelper.Instance.GetMultiScreen())
            {
                this._eventAggregator.GetEvent<ShowSecondScreenWindowEvent>().Publish(string.Empty);
            }
        }

        /// <summary>
        /// MEF sets this import after construction; the setter's only effect is to make the view
        /// model the DataContext.
        /// </summary>
        [Import]
        MapViewModel Vm
        {
            set
            {
                this.DataContext = value;
            }
        }

        private void MapView_Unloaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void MapView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// WPF can raise Loaded more than once for the same element, for example after it is
        /// re-parented. The flag keeps the map from being initialized twice.
        /// </summary>
        private void MapView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded)
            {
                return;
            }

            _hasLoaded = true;

            // InitlizeMap runs on a thread-pool thread, so the native setup calls in
            // GlobalMapInitialize do not hold the UI thread. Only the map-control calls are
            // marshalled back.
            System.Threading.Tasks.Task.Run(InitlizeMap);
        }

        /// <summary>
        /// Background half of loading. It does the global MapApi setup and reads the settings, then
        /// queues the map-control initialization and timer start onto the UI thread.
        /// </summary>
        private void InitlizeMap()
        {
            GlobalMapInitialize();

            UserMapConfigModel config = UserHelper.Instance.GetUserMapConfig();
            // The user's map config is forced to show tools and accept clicks before it is handed
            // to InitMap.
            config.ShowTool = true;
            config.ClickAble = true;

            // Only the exact value "1" enables clustering; "0", "true" or any other text disables
            // it. A missing setting defaults to "1".
            bool enableCluster = this._appSettingService.GetAppSetting("MAP", "ENABLECLUSTER", "1") == "1";

            string extraParam = "&searchbox=1";

            // The map control and the DispatcherTimers belong to the UI thread, so these steps run
            // there. The timers start only after InitMap, EnableCluster and ResizeMap have been
            // called.
            DispatcherHelper.CheckBeginInvokeOnUI(()=>
            {
                CommonHelper.LogDebug("begin init map");
                this.map.InitMap(config, extraParam, true);
                CommonHelper.LogDebug("end init map");

                CommonHelper.LogDebug("begin enable cluster");
                this.map.EnableCluster(enableCluster);
                CommonHelper.LogDebug("end enable cluster");

                CommonHelper.LogDebug("begin resize map");
                this.map.ResizeMap();
                CommonHelper.LogDebug("end resize map");

                this._checkMapLoadCompleteTimer.Start();
                this._mapLoadTimeoutTimer.Start();
               
            });
        }

        /// <summary>
        /// Global native setup done before InitMap. MAP_Initialize is always called. When the
        /// user's map type is 1, every later step is skipped: skin, language, browser type, server
        /// address and load position.
        /// </summary>
        private void GlobalMapInitialize()
        {
            // The browser core type defaults to "2"; a non-numeric value makes Convert.ToInt32
            // below throw, which ends InitlizeMap before the UI step, so the timers never start.
            string brower = this._appSettingService.GetAppSetting("MAP", "WEBBROWSER_CORE_TYPE", 2.ToString());
            string lang = GetMapLanguage();
            int pos = GetLoadMapPos();

            CommonHelper.Info("MapApi.MAP_Initialize");
            MapApi.MAP_Initialize();

            if(UserHelper.Instance.GetUserMapConfig().MapType == 1)
            {
                return;
            }

            CommonHelper.Info("MapApi.MAP_LoadSkin");
            MapApi.MAP_LoadSkin("WinXP.Royale.cjstyles");
            CommonHelper.Info("MapApi.MAP_InitLangague");
            MapApi.MAP_InitLangague(lang);

            CommonHelper.Info("MapApi.MAP_SetBrowserType");
            MapApi.MAP_SetBrowserType(Convert.ToInt32(brower));

            // The address is chosen by priority. Global EnableHttps uses the application host IP
            // and web port. Otherwise the HTTPS app setting uses the user's server IP with the
            // HTTPS port. Otherwise plain HTTP uses the user's server IP and map port.
            var useHttps = AppHelper.Instance.GetUseHttps();
            if(this._appGlobalData.EnableHttps)
            {
                MapApi.MAP_SetUseHttps(1);
                MapApi.MAP_SetMapIPPort(this._appGlobalData.AppHostIp, this._appGlobalData.WebPort);

            }
            else if(useHttps)
            {
                MapApi.MAP_SetUseHttps(1);
                MapApi.MAP_SetMapIPPort(UserHelper.Instance.CurrentUser.ServerIp, AppHelper.Instance.GetHttpsPort());
            }
            else
            {
                CommonHelper.Info("MapApi.MAP_SetMapIPPort");

                MapApi.MAP_SetMapIPPort(UserHelper.Instance.CurrentUser.ServerIp, UserHelper.Instance.CurrentUser.MapPort);

            }
            
           
            // The load position is set last, after the server address, for every map type other
            // than 1.
            MapApi.MAP_SetMapLoadPos(pos);
        }

       

        /// <summary>
        /// Maps the CONFIG/LANG setting to the language name passed to MAP_InitLangague. The match
        /// ignores case, so "TW" gives "chinese traditional". A missing setting defaults to "zh",
        /// and any unlisted code such as "fr" falls back to "english".
        /// </summary>
        private string GetMapLanguage()
        {
            var lang = this._appSettingService.GetAppSetting("CONFIG", "LANG", "zh");
            string result = "english";
            switch (lang.ToLower())
            {
                case "zh":
                    result = "chinese";
                    break;
                case "tw":
                    result = "chinese traditional";
                    break;
                case "tr":
                    result = "turkey";
                    break;
                case "pt":
                    result = "portugues";
                    break;
                case "es":
                    result = "spanish";
                    break;
                case "ar":
                    result = "arabic";
                    break;
                case "ru":
                    result = "russian";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Reads MAP/LOADPOS, defaulting to "0". Text that is not an integer, such as "top", also
        /// yields 0.
        /// </summary>
        private int GetLoadMapPos()
        {
            int num;
            if (!int.TryParse(this._appSettingService.GetAppSetting("MAP", "LOADPOS", 0.ToString()), out num))
            {
                num = 0;
            }

            return num;
        }

        /// <summary>
        /// The search button (id 19) is shown only when the user has the vehicle-search permission
        /// and JT loading is enabled in AppHelper. It goes through ShowToolBarEvent, which this
        /// view itself handles in OnShowToolBar.
        /// </summary>
        private void ShowVehicleSearchBtnAccordingToJt()
        {
            if (UserPrivilegeManager.Instance.HasPermission(string.Empty, "monitor.mapTool.vehiSearch") && AppHelper.LoadJt)
            {
                this._eventAggregator.GetEvent<ShowToolBarEvent>().Publish(new ShowToolBarEventParam 
                    { MenuItemIds = new List<int> { 19}, Show=true});
            }
        }

        /// <summary>
        /// Collects the child windows under the WinForms host's handle and publishes the last one
        /// as a hook filter handle. If there are no children, nothing is published.
        /// </summary>
        private void DoWin7MapSpecialHook()
        {
            List<int> childWindows = new List<int>();
            Win32ApiHelper.GetChildWindows(this.host.Handle.ToInt32(), childWindows);
            if (childWindows.Any())
            {
                CommonHelper.LogDebug(string.Format("monitor map add hook filter handle ({0})", childWindows.Last()));
                this._eventAggregator.GetEvent<AddHookFilterHandleEvent>().Publish(childWindows.Last());
            }
        }

        /// <summary>
        /// Sends a static-data request of the given search type for one device over the JT808
        /// WebSocket service. An empty or null device id sends nothing.
        /// </summary>
        private void GetJtDevStaticData(string devId, int staticDataType)
        {
            if (string.IsNullOrEmpty(devId))
            {
                return;
            }

            GetStaticDataRequestModel request = new GetStaticDataRequestModel
            {
                Cmd = "getStatiscData",
                SearchType = staticDataType,
                DevIds = devId
            };

            _jt808NetService.WebSocketRequest(request, p =>
            {

            }, () =>
            {
            }, 30000u);
        }
       
        /// <summary>
        /// Strong references (keepSubscriberReferenceAlive) keep this view subscribed even when
        /// nothing else holds it. The four subscriptions without that flag use Prism's default weak
        /// reference. UIThread handlers touch the map directly, and most BackgroundThread handlers
        /// marshal to the UI themselves.
        /// </summary>
        private void Subscribe()
        {
            this._eventAggregator.GetEvent<InsertVehicleEvent>().Subscribe(OnInsertVehicle, ThreadOption.UIThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<InsertVehiclesEvent>().Subscribe(OnInsertVehicles, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<UpdateVehicleEvent>().Subscribe(OnUpdateVehicle, ThreadOption.UIThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<UpdateVehiclesEvent>().Subscribe(OnUpdateVehicles, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<DeleteVehicleEvent>().Subscribe(OnDeleteVehicles, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<SetCurrentVehicleEvent>().Subscribe(OnSelectVehicle, ThreadOption.UIThread, keepSubscriberReferenceAlive: true);
            // PublisherThread makes the release run synchronously inside the Publish call, so the
            // map is freed before the closing code continues.
            this._eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(OnCloseShell, ThreadOption.PublisherThread, keepSubscriberReferenceAlive: true);
            // This view both publishes and handles ShowToolBarEvent; the toolbar logic in
            // OnControlMapToolBar and ShowVehicleSearchBtnAccordingToJt reaches the map through
            // this subscription.
            this._eventAggregator.GetEvent<ShowToolBarEvent>().Subscribe(OnShowToolBar, ThreadOption.BackgroundThread);
            this._eventAggregator.GetEvent<ChangeToolBarEvent>().Subscribe(OnChangeToolBar, ThreadOption.BackgroundThread);
            this._eventAggregator.GetEvent<ShowFenceEvent>().Subscribe(OnInsertMarker, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<RemoveFenceEvent>().Subscribe(OnRemoveMarker, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<SelectFenceEvent>().Subscribe(OnSelectMarker, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);

            this._eventAggregator.GetEvent<UpdateVehicleIconEvent>().Subscribe(OnUpdateVehicleIcon, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<StopBlockMapCallbackEvent>().Subscribe(OnStopBlockMapCallback, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<NotifyAddMarkerToCacheEvent>().Subscribe(OnAddMarkerToCache, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);

            this._eventAggregator.GetEvent<AddMapLineMarkerEvent>().Subscribe(OnAddMapLineMarker, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true); 
            this._eventAggregator.GetEvent<VerticalScrollChangedEvent>().Subscribe(OnVerticalScrollChanged, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true); 
            this._eventAggregator.GetEvent<GpsModelShowItemsChangedEvent>().Subscribe(OnGpsModelShowItemsChanged, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<SubscribeJtDevGpsEvent>().Subscribe(OnSubscribeJtDevGps, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<UnsubscribeJtDevGpsEvent>().Subscribe(OnUnscribeJtDevGps, ThreadOption.BackgroundThread, keepSubscriberReferenceAlive: true);
            this._eventAggregator.GetEvent<NotifyToControlMapToolBarEvent>().Subscribe(OnControlMapToolBar, ThreadOption.UIThread);
            this._eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Subscribe(OnDevOnlineStatusChanged, ThreadOption.BackgroundThread);
            this._eventAggregator.GetEvent<UpdateVehicleMenuEvent>().Subscribe(device => this.map.InsertVehicleMenus(device), ThreadOption.UIThread, keepSubscriberReferenceAlive: true);
        }

        /// <summary>
        /// Updates the online flag of each known device and adds or removes its map menus on the UI
        /// thread. A null list is ignored.
        /// </summary>
        private void OnDevOnlineStatusChanged(List<VehicleOnlineParam> param)
        {
          param?.ForEach(v =>
            {
                DeviceModel device = DeviceManager.Instance.GetDevice(v.DevId);
                  // The return leaves only the current item's lambda, so an unknown device is
                  // skipped while the rest of the list is still processed.
                  if(device == null)
                {
                    return;
                }
                // MDVR GPS trackers are left untouched: neither their online flag nor their menus
                // change here.
                if(CommonHelper.IsMdvrGpsTracker(device.DevType,device.ProtocolType))
                {
                    return;
                }
                device.IOnline = v.Online ? 1 : 0;

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // Exceptions thrown by the map while inserting or deleting menus are
                    // swallowed, so one failing device does not stop the dispatcher queue.
                    try
                    {
                        if (v.Online)
                        {
                            this.map.InsertVehicleMenus(device);
                        }
                        else
                        {
                            this.map.DeleteVehicleMenus(device.nID);
                        }
                    }
                    catch
                    {
                    }
                });
            });
        }

        /// <summary>
        /// Builds the list of toolbar item ids to show or hide from fixed base ids plus those the
        /// user's permissions allow. The list is sent only after loading has started.
        /// </summary>
        private void OnControlMapToolBar(bool showToolBar)
        {
            bool  supportPoint = IsSupport(PermissionCode.AddFence, "monitor.marker.add.point");
            bool supportCircle = IsSupport(PermissionCode.AddFence, "monitor.marker.add.circle");
            bool  supportRectangle = IsSupport(PermissionCode.AddFence, "monitor.marker.add.rectangle");
            bool supportPolygon= IsSupport(PermissionCode.AddFence, "monitor.marker.add.polygon");
            bool supportLine = IsSupport(PermissionCode.AddFence, "monitor.marker.add.line");
            bool supportCenter = IsSupport("monitor.mapTool.center");

            bool supportSearch = IsSupport("monitor.mapTool.vehiSearch");

            if (showToolBar)
            {
                // Base items come first and permitted ones are appended in call order. For
                // example, with only the point and centre permissions the list is 5, 16, 11, 6, 1,
                // 7.
                List<int> menuItemIds = new List<int> { 5, 16, 11, 6 };
                AddMenu(menuItemIds, supportPoint, 1);
                AddMenu(menuItemIds, supportCircle, 10);
                AddMenu(menuItemIds,supportRectangle , 2);
                AddMenu(menuItemIds, supportPolygon, 3);
                AddMenu(menuItemIds, supportLine, 9);
                AddMenu(menuItemIds, supportCenter, 7);

                // The one search permission controls two items, 4 and 19.
                AddMenu(menuItemIds, supportSearch, 4);
                AddMenu(menuItemIds, supportSearch, 19);

                // Showing goes through ShowToolBarEvent, whose handler marshals to the UI thread,
                // whereas hiding below calls the map directly via the dispatcher.
                if (this._hasLoaded)
                {
                    this._eventAggregator.GetEvent<ShowToolBarEvent>().Publish(new ShowToolBarEventParam { MenuItemIds = menuItemIds, Show = true });
                }
            }
            else
            {
                // The hide base list already holds 9, so when the line permission is granted 9
                // appears twice in the list passed to HideMenus.
                List<int> hideItemIds = new List<int> { 5, 16, 11, 6, 9 };
                AddMenu(hideItemIds, supportPoint, 1);
                AddMenu(hideItemIds, supportCircle, 10);
                AddMenu(hideItemIds, supportRectangle, 2);
                AddMenu(hideItemIds, supportPolygon, 3);
                AddMenu(hideItemIds, supportLine, 9);
                AddMenu(hideItemIds, supportCenter, 7);

                AddMenu(hideItemIds, supportSearch, 4);
                AddMenu(hideItemIds, supportSearch, 19);

                if (this._hasLoaded)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        this.map.HideMenus(hideItemIds);
                    });
                }
            }
        }

        /// <summary>
        /// Null or empty lists are ignored; otherwise the ids go unchanged to the JT808 service.
        /// </summary>
        private void OnUnscribeJtDevGps(List<string> devIds)
        {
            if(devIds == null || !devIds.Any())
            {
                return;
            }

            this._jt808NetService.UnsubscribeVehicleGps(devIds);
        }

        private void OnSubscribeJtDevGps(List<string> devIds)
        {
            if (devIds == null || !devIds.Any())
            {
                return;
            }

            this._jt808NetService.SubscribeVehicleGps(devIds);
        }


        /// <summary>
        /// Inserts one vehicle, centring the map on it when SelectCenter is set. For JT devices
        /// without static data yet, both static-data types (1 and 2) are requested.
        /// </summary>
        private void OnInsertVehicle(UpdateVehicleJsonParam vehicle)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.InsertVehicle(vehicle);

                if (vehicle.SelectCenter)
                {
                    this.map.LocateVehicle(vehicle.Id);
                }
            });

            if (vehicle.IsJtDev && !JtVehicleStateManager.Instance.HasGetStaticData(vehicle.DevId))
            {
                GetJtDevStaticData(vehicle.DevId, 1);
                GetJtDevStaticData(vehicle.DevId, 2);
            }

            // The acknowledgement carries a single-element list so it matches the shape used by
            // the batch insert.
            this._eventAggregator.GetEvent<InsertVehicleAckEvent>().Publish(new List<string> { vehicle.DevId });


        }

        /// <summary>
        /// Wraps the single update in a one-element list so RegisterPosition receives the same
        /// shape as in OnUpdateVehicles.
        /// </summary>
        private void OnUpdateVehicle(UpdateVehicleJsonParam param)
        {
            this.map.UpdateVehicle(param);
            this.map.RegisterPosition(new List<UpdateVehicleJsonParam>{ param});
        }

        /// <summary>
        /// Every vehicle is updated first, and then all positions are registered in one call.
        /// </summary>
        private void OnUpdateVehicles(List<UpdateVehicleJsonParam> vehicles)
        {
            vehicles.ForEach(v =>
            {
                this.map.UpdateVehicle(v);
            });

            this.map.RegisterPosition(vehicles);
        }

        /// <summary>
        /// Disables the main window for the batch and publishes progress per vehicle. The tuple
        /// holds action code 1, a 1-based index and the total; three vehicles give (1,1,3),
        /// (1,2,3), (1,3,3).
        /// </summary>
        private void OnInsertVehicles(List<UpdateVehicleJsonParam> vehicles)
        {
            this._eventAggregator.GetEvent<EnableMainWindowEvent>().Publish(false);

            int count = 1;
            int totalCount = vehicles.Count;

            vehicles.ForEach(v =>
            {
                this._eventAggregator.GetEvent<BusyDoingMapActionEvent>().Publish(Tuple.Create(1, count++, totalCount));

                this.map.InsertVehicle(v);
            });

            // The acknowledgement lists the DevIds in input order before the main window is
            // re-enabled.
            this._eventAggregator.GetEvent<InsertVehicleAckEvent>().Publish(vehicles.Select(v => v.DevId).ToList());



            this._eventAggregator.GetEvent<EnableMainWindowEvent>().Publish(true);
        }

        /// <summary>
        /// Same batch pattern as OnInsertVehicles but with action code 2; the acknowledgement
        /// echoes the list of ids it received.
        /// </summary>
        private void OnDeleteVehicles(List<int> vehicleIds)
        {
            this._eventAggregator.GetEvent<EnableMainWindowEvent>().Publish(false);

            int count = 1;
            int totalCount = vehicleIds.Count;

            vehicleIds.ForEach(vehiId =>
            {
                this._eventAggregator.GetEvent<BusyDoingMapActionEvent>().Publish(Tuple.Create(2,count++,totalCount));

                this.map.DeleteVehicle(vehiId);
            });

            this._eventAggregator.GetEvent<DeleteVehicleAckEvent>().Publish(vehicleIds);

            this._eventAggregator.GetEvent<EnableMainWindowEvent>().Publish(true);
        }

        private void OnSelectVehicle(DeviceModel device)
        {
            if (device == null)
            {
                return;
            }

            this.map.LocateVehicle(device.nID);
        }

        /// <summary>
        /// Release order matters. The flags are set first so that a completion poll already queued
        /// cannot run AfterMapLoaded, and the timers stop before the map is freed. The cluster
        /// timer and PositionManager are released before FreeMap.
        /// </summary>
        public void OnCloseShell(bool p)
        {
            this._receivedCloseShell = true;
            CommonHelper.LogDebug("begin release monitor map");
            this._hasMapLoadTimeout = true;
            this._checkMapLoadCompleteTimer?.Stop();
            this._mapLoadTimeoutTimer?.Stop();

            this.map.StopMapClusterTimer();

            PositionManager.Instance.Dispose();
            this.map.FreeMap();

            CommonHelper.LogDebug("monitor map resource released...");
        }

        public void OnShowToolBar(ShowToolBarEventParam data)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.ShowToolBar(data);
            });
           
        }

        public void OnChangeToolBar(ShowToolBarEventParam data)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.ChangeToolBar(data);
            });
           
        }

        /// <summary>
        /// The marker's id and coordinates are logged on the background thread before the insert is
        /// queued onto the UI thread.
        /// </summary>
        private void OnInsertMarker(MarkerJsonModel marker)
        {
            CommonHelper.LogDebug(
                string.Format("insert marker: marker id({0}),lat({1}),lng({2})",
                marker.MarkerId,marker.Latitude,marker.Longitude));

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.InsertMarker(marker);
            });
        }

        private void OnRemoveMarker(uint markerId)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.RemoveMarker(markerId);
            });
        }

        /// <summary>
        /// The marker is selected before the map zooms to it.
        /// </summary>
        private void OnSelectMarker(MarkerJsonModel marker)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.SelectMarker(marker.MarkerId);
                this.map.ZoomMap(marker);
            });
        }

        private void OnUpdateVehicleIcon(DeviceModel vehicle)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.UpdateVehicleIcon(vehicle.nID,vehicle.VehicleIcon);
            });
        }

        private void OnStopBlockMapCallback(bool p)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.StopBlockMapCallback();
            });
        }

        private void OnAddMarkerToCache(MarkerJsonModel marker)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.AddNewMarkerToCache(marker.MarkerId, marker.MarkerHandle);
            });
        }

        private void OnAddMapLineMarker(MarkerJsonModel marker)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.map.AddLineMarkerFromTrack(marker);
            });
        }

        /// <summary>
        /// Null or empty lists are ignored; otherwise the ids are passed unchanged to the map.
        /// </summary>
        private void OnGpsModelShowItemsChanged(List<string> devIds)
        {
            if(devIds == null || !devIds.Any())
            {
                return;
            }

            this.map.SetCurrentShowedDevices(devIds);
        }

        /// <summary>
        /// Only whole-number indices are forwarded. 3.0 becomes "3" and is passed on, while 3.5
        /// formats as "3.5", fails to parse and is ignored. A negative whole number is also
        /// ignored.
        /// </summary>
        private void OnVerticalScrollChanged(double currentIndex)
        {
            int intCurrentIndex;
            if (int.TryParse(currentIndex.ToString(), out intCurrentIndex))
            {
                if (intCurrentIndex < 0)
                {
                    return;
                }

                this.map.SetCurrentVisibleDataIndex(intCurrentIndex);
            }
        }

        /// <summary>
        /// Checks the permission by its code alone, passing an empty permission code.
        /// </summary>
        private bool IsSupport(string xmlCode)
        {
            return UserPrivilegeManager.Instance.HasPermission(string.Empty, xmlCode);
        }

        private bool IsSupport(string permissionCode, string xmlCode)
        {
            return UserPrivilegeManager.Instance.HasPermission(permissionCode, xmlCode);
        }

        /// <summary>
        /// 如果权限支持，则将菜单menuId添加到menuIds
        /// </summary>
        private void AddMenu(List<int> menuIds, bool isSupport, int menuId)
        {
            if (isSupport)
            {
                menuIds.Add(menuId);
            }
        }
    }
}
