using System.ComponentModel.Composition;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Modules.Video.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;

[assembly: FuncModule(ModuleName = "VideoModule", ModuleUiNameKey = "ModuleVideo", ModuleDesc = "Video", ModuleType = 0,
    Index = (int)MenuViewIndex.Videoplay, PermissionCode = PermissionCode.Video, XmlCode = XmlCode.Video)]

namespace NewClientWpf.Modules.Video
{
    /// <summary>
    /// The live video module: its split-screen view fills the main region while the module is
    /// shown (the map then sits in the right side bar), and lives in the map's side bar as one
    /// column of four windows while the map module is shown. It also starts the critical alarm
    /// video window, which waits for alarms.
    /// </summary>
    [ModuleExport(typeof(VideoModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class VideoModule : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly bool _showMultiScreen;

        [ImportingConstructor]
        public VideoModule(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _showMultiScreen = AppHelper.Instance.GetMultiScreen();
            Subscribe();
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog { Content = "VideoModule initialized." });

            var videoView = ServiceLocator.Current.GetInstance<VideoView>();
            RegionHelper.AddView("VideoView", videoView);
            // The map module moves the video view from the main region into its side bar when it
            // starts after this module; when it started first, the view goes there at once.
            if (!_showMultiScreen && RegionHelper.GetView(_regionManager, "MainContentRegion", "MapView") != null)
            {
                _regionManager.Regions["RightSideBarRegion"].Add(videoView, "VideoView");
                _eventAggregator.GetEvent<RefreshVideoLayoutEvent>().Publish((int)ViewLocationEnum.FullScreen);
            }
            else
            {
                _regionManager.Regions["MainContentRegion"].Add(videoView, "VideoView");
            }

            // Created now so that it listens for critical alarms; it shows itself when one comes.
            ServiceLocator.Current.GetInstance<CriticalAlarmMonitorView>();
        }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe(moduleName =>
            {
                if (moduleName != "VideoModule")
                {
                    return;
                }
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    EnsureVideoView();
                    if (_showMultiScreen)
                    {
                        // The second screen takes the map and the main region shows the video.
                        _eventAggregator.GetEvent<AddViewToSecondScreenEvent>().Publish("map");
                    }
                    else
                    {
                        EnsureMapView();
                    }
                    ActiveViews();
                });
            }, true);
        }

        /// <summary>
        /// Brings the video view into the main region, from the map's side bar when it is there,
        /// and lays it out as the module's own page.
        /// </summary>
        private void EnsureVideoView()
        {
            if (RegionHelper.GetView(_regionManager, "MainContentRegion", "VideoView") != null)
            {
                return;
            }
            var videoView = RegionHelper.GetView(_regionManager, "RightSideBarRegion", "VideoView");
            if (videoView != null)
            {
                _regionManager.Regions["RightSideBarRegion"].Remove(videoView);
            }
            else
            {
                videoView = RegionHelper.GetView("VideoView");
            }
            _regionManager.Regions["MainContentRegion"].Add(videoView, "VideoView");
            _eventAggregator.GetEvent<RefreshVideoLayoutEvent>().Publish((int)ViewLocationEnum.LeftSideBar);
        }

        /// <summary>
        /// Moves the map from the main region into the right side bar, where the map module looks
        /// for it when it takes it back.
        /// </summary>
        private void EnsureMapView()
        {
            if (RegionHelper.GetView(_regionManager, "RightSideBarRegion", "MapView") != null)
            {
                return;
            }
            var mapView = RegionHelper.GetView(_regionManager, "MainContentRegion", "MapView");
            if (mapView == null)
            {
                return;
            }
            _regionManager.Regions["MainContentRegion"].Remove(mapView);
            _regionManager.Regions["RightSideBarRegion"].Add(mapView, "MapView");
        }

        private void ActiveViews()
        {
            RegionHelper.ActivateView(_regionManager, "MainContentRegion", "VideoView");
            RegionHelper.ActivateView(_regionManager, "LeftSideBarRegion", "MapControlPanelView");
            if (!_showMultiScreen)
            {
                RegionHelper.ActivateView(_regionManager, "RightSideBarRegion", "MapView");
            }
            RegionHelper.ActivateView(_regionManager, "MonitorRegion", "MapMonitorView");
        }
    }
}
