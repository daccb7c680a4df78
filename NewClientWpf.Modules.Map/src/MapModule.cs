using System;
using System.Windows.Forms;
using CommonServiceLocator;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Map.View;
using NewClientWpf.PubStubEvents;
using System.ComponentModel.Composition;
using NewClientWpf.Model;
using NewClientWpf.Util;

// The map monitoring page is the tool bar's first page (selected when the tool bar loads), shown
// from the start for users holding the map monitoring right.
[assembly: FuncModule(ModuleName = "MapModule", ModuleUiNameKey = "ModuleMonitor", ModuleDesc = "Monitor", ModuleType = 0,
    Index = (int)MenuViewIndex.Monitor, PermissionCode = PermissionCode.MapMonitor, XmlCode = XmlCode.Monitor)]

namespace NewClientWpf.Modules.Map
{
    /// <summary>
    /// Prism's MEF loader creates this module as soon as its catalog is available. The module
    /// places the map-monitoring views into the shell's regions, both at startup and whenever the
    /// map module is requested again. _showMultiScreen decides where VideoView lives: in
    /// MainContentRegion when it is meant for a second screen, otherwise in RightSideBarRegion.
    /// </summary>
    [ModuleExport(typeof(MapModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class MapModule : IModule
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        private readonly IAppSettingService _appSettingService;
        /// <summary>
        /// Set once in the constructor from AppHelper and never changed afterwards, so every later
        /// placement decision uses the same value.
        /// </summary>
        private bool _showMultiScreen = false;

        [ImportingConstructor]
        public MapModule(IRegionManager regionManager, IEventAggregator eventAggregator, IAppSettingService appSettingService)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _appSettingService = appSettingService;
            // The LoadModuleEvent handler reads _showMultiScreen only when it runs, so it sees the
            // value set on the next line.
            Subscribe();
            ReadMultiScreenSetting();
        }

        #region Implementation of IModule

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog()
            {
                Content = "MapModule initialized."
            });

            // The new MapView is also cached through RegionHelper.AddView. EnsureMapView can then
            // fetch this same instance with RegionHelper.GetView("MapView") after it has been
            // removed from every region.
            var mapView = ServiceLocator.Current.GetInstance<MapView>();
            _regionManager.Regions["MainContentRegion"].Add(mapView, "MapView");
            RegionHelper.AddView("MapView", mapView);

            // In single-screen mode, a VideoView already sitting in MainContentRegion is moved to
            // the right side bar. The layout is then refreshed with the FullScreen value, matching
            // the move EnsureVideoView makes.
            if (!_showMultiScreen)
            {
                var videoView = RegionHelper.GetView(_regionManager, "MainContentRegion", "VideoView");
                if (videoView != null)
                {
                    _regionManager.Regions["MainContentRegion"].Remove(videoView);
                    _regionManager.Regions["RightSideBarRegion"].Add(videoView, "VideoView");
                    _eventAggregator.GetEvent<RefreshVideoLayoutEvent>().Publish((int)ViewLocationEnum.FullScreen);
                }
            }

            // Activation comes after the video move, so MapView ends up as the active view in
            // MainContentRegion.
            _regionManager.Regions["MainContentRegion"].Activate(mapView);

            RegionHelper.ActivateView(_regionManager, "MonitorRegion", "MapMonitorView");
            RegionHelper.ActivateView(_regionManager, "LeftSideBarRegion", "MapControlPanelView");
            if (!_showMultiScreen)
            {
                RegionHelper.ActivateView(_regionManager, "RightSideBarRegion", "VideoView");
            }

        }

        private void ReadMultiScreenSetting()
        {
            _showMultiScreen = AppHelper.Instance.GetMultiScreen();
        }

        private void Subscribe()
        {
            // The true argument keeps a strong reference to the lambda, so the subscription stays
            // alive for as long as the event does. Every LoadModuleEvent is received, and all
            // names other than "MapModule" are ignored.
            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe(moduleName =>
            {
                if (moduleName != "MapModule")
                    return;

                _eventAggregator.GetEvent<NotifyToControlMapToolBarEvent>().Publish(true);

                // The handler returns at once, and the region work is queued back onto the UI
                // thread. Views are therefore placed after the publisher's call completes, not
                // during it.
                System.Threading.Tasks.Task.Run(() =>
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // The Ensure calls run before ActiveViews because activation only finds
                        // views that are already in their regions.
                        EnsureMapView();
                        EnsureVideoView();
                        ActiveViews();
                        if (_showMultiScreen)
                        {
                            // In multi-screen mode, video is not activated in a side bar; instead
                            // the "video" view type is handed to the second-screen event.
                            _eventAggregator.GetEvent<AddViewToSecondScreenEvent>().Publish("video");
                            CommonHelper.LogDebug("triggered AddViewToSecondScreenEvent,viewtype(video)");
                        }
                    });
                });
            }, true);

        }

        /// <summary>
        /// Activates the same set of views as Initialize, with VideoView only in single-screen
        /// mode.
        /// </summary>
        private void ActiveViews()
        {
            RegionHelper.ActivateView(_regionManager, "MainContentRegion", "MapView");
            RegionHelper.ActivateView(_regionManager, "LeftSideBarRegion", "MapControlPanelView");
            if (!_showMultiScreen)
            {
                RegionHelper.ActivateView(_regionManager, "RightSideBarRegion", "VideoView");
            }
            RegionHelper.ActivateView(_regionManager, "MonitorRegion", "MapMonitorView");
        }

        /// <summary>
        /// Puts MapView back into MainContentRegion. If it is found in RightSideBarRegion, it is
        /// first removed there and then added here; otherwise the instance cached in Initialize is
        /// used.
        /// </summary>
        private void EnsureMapView()
        {
            var mapView = RegionHelper.GetView(_regionManager, "MainContentRegion", "MapView");
            if (mapView == null)
            {
                mapView = RegionHelper.GetView(_regionManager, "RightSideBarRegion", "MapView");
                if (mapView != null)
                {
                    _regionManager.Regions["RightSideBarRegion"].Remove(mapView);
                }
                else
                {
                    mapView = RegionHelper.GetView("MapView");
                }

                _regionManager.Regions["MainContentRegion"].Add(mapView, "MapView");
            }

            // The control panel and the monitor view are re-added from the RegionHelper cache only
            // when a cached instance exists. If none exists, they are left out of their regions.
            var mapCtrlPanel = RegionHelper.GetView(_regionManager, "LeftSideBarRegion", "MapControlPanelView");
            if (mapCtrlPanel == null)
            {
                mapCtrlPanel = RegionHelper.GetView("MapControlPanelView");
                if (mapCtrlPanel != null)
                {
                    _regionManager.Regions["LeftSideBarRegion"].Add(mapCtrlPanel, "MapControlPanelView");
                }
            }

            var mapMonitor = RegionHelper.GetView(_regionManager, "MonitorRegion", "MapMonitorView");
            if (mapMonitor == null)
            {
                mapMonitor = RegionHelper.GetView("MapMonitorView");
                if (mapMonitor != null)
                {
                    _regionManager.Regions["MonitorRegion"].Add(mapMonitor, "MapMonitorView");
                }
            }
        }

        private void EnsureVideoView()
        {
            // Multi-screen: an existing VideoView in MainContentRegion is deactivated rather than
            // removed, so MapView stays the visible view. If it is not there, the cached instance
            // is added.
            if (_showMultiScreen)
            {
                var videoView = RegionHelper.GetView(_regionManager, "MainContentRegion", "VideoView");
                if (videoView != null)
                {
                    _regionManager.Regions["MainContentRegion"].Deactivate(videoView);
                }
                else
                {
                    _regionManager.Regions["MainContentRegion"].Add(RegionHelper.GetView("VideoView"), "VideoView");
                }
            }
            else
            {
                // Single-screen example: VideoView is missing from the right bar but found in
                // MainContentRegion. It is removed from the main region, added to
                // RightSideBarRegion, and then FullScreen is published. If it is already in the
                // right bar, nothing happens and no refresh is sent.
                var videoView = RegionHelper.GetView(_regionManager, "RightSideBarRegion", "VideoView");
                if (videoView == null)
                {
                    videoView = RegionHelper.GetView(_regionManager, "MainContentRegion", "VideoView");
                    if (videoView != null)
                    {
                        _regionManager.Regions["MainContentRegion"].Remove(videoView);
                    }
                    else
                    {
                        videoView = RegionHelper.GetView("VideoView");
                    }
                    _regionManager.Regions["RightSideBarRegion"].Add(videoView, "VideoView");
                    _eventAggregator.GetEvent<RefreshVideoLayoutEvent>().Publish((int)ViewLocationEnum.FullScreen);
                }
            }
        }
        #endregion
    }
}
