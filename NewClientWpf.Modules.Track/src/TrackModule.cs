/*
 * Hosts the track screen as an on-demand Prism module. The constructor subscribes to
 * LoadModuleEvent. Initialize places a TrackView in MainContentRegion and activates it, then
 * activates the track monitor and side bar views in their regions. Later LoadModuleEvent messages
 * naming this module run on the UI thread. They reactivate the main view, put the monitor and side
 * bar views back into their regions if those regions lack them, and activate them.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using log4net;
using NewClientWpf.Model;
using NewClientWpf.Util;
using NewClientWpf.Modules.Track.View;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.CommonStructs;

[assembly: FuncModule(ModuleName = "TrackModule", ModuleUiNameKey = "ModuleTrack", ModuleDesc = "Track", ModuleType = 0,
    Index = (int)MenuViewIndex.Track, PermissionCode = PermissionCode.Track, XmlCode = XmlCode.Track)]

namespace NewClientWpf.Modules.Track
{
    /// <summary>
    /// Prism initializes the three named modules before this one, so the monitor and side bar views
    /// it activates come from modules already loaded; OnDemand keeps it from loading at startup.
    /// </summary>
    [ModuleExport(typeof(TrackModule), DependsOnModuleNames = new[] { "MapModule", "TrackMonitorModule", "TrackSideBarModule" }, InitializationMode = InitializationMode.OnDemand)]
    public class TrackModule : IModule
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;

        [ImportingConstructor]
        public TrackModule(IRegionManager regionManager, ILog loggerFacade, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;

            // The subscription is made at construction, so it is already active when later
            // LoadModuleEvent messages arrive after Initialize.
            Subscribe();
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
            {
                Content = @"Track module initialized."
            });

            // TrackView is NonShared, so each resolve creates a new view; this instance is the one
            // added to the region under the name "TrackView" and registered with RegionHelper.
            var trackView = ServiceLocator.Current.GetInstance<TrackView>();
            _regionManager.Regions["MainContentRegion"].Add(trackView, "TrackView");
            RegionHelper.AddView("TrackView", trackView);
            _regionManager.Regions["MainContentRegion"].Activate(trackView);
            //激活轨迹视图
            RegionHelper.ActivateView(_regionManager, "MainContentRegion", "TrackView");
            //监控模块
            RegionHelper.ActivateView(_regionManager, "MonitorRegion", "TrackMonitorView");
            //侧边栏
            RegionHelper.ActivateView(_regionManager, "LeftSideBarRegion", "TrackSideBarView");
        }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe(moduleName =>
            {
                // Every subscriber receives every LoadModuleEvent, so messages for other modules
                // are ignored here.
                if (moduleName != "TrackModule") return;

                // The work is queued to a pool thread and then dispatched back to the UI thread,
                // because region changes must happen on the UI thread.
                Task.Run(() =>
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        RegionHelper.ActivateView(_regionManager, "MainContentRegion", "TrackView");
                        // Views are ensured first so that the ActivateView calls that follow find
                        // them in their regions.
                        EnsureTrackView();
                        ActivateView();
                    });
                });
            }, true);
        }

        private void EnsureTrackView()
        {
            // If the region no longer holds the view, it is looked up by name alone and re-added
            // under the same name; if neither lookup finds it, nothing is added and the later
            // activation has nothing to act on.
            var trackView = RegionHelper.GetView(_regionManager, "MonitorRegion", "TrackMonitorView");
            if (trackView == null)
            {
                trackView = RegionHelper.GetView("TrackMonitorView");
                if (trackView != null)
                {
                    _regionManager.Regions["MonitorRegion"].Add(trackView, "TrackMonitorView");
                }
            }

            var trackSideBarView = RegionHelper.GetView(_regionManager, "LeftSideBarRegion", "TrackSideBarView");
            if (trackSideBarView == null)
            {
                trackSideBarView = RegionHelper.GetView("TrackSideBarView");
                if (trackSideBarView != null)
                {
                    _regionManager.Regions["LeftSideBarRegion"].Add(trackSideBarView, "TrackSideBarView");
                }
            }
        }

        private void ActivateView()
        {
            //激活轨迹监控视图
            RegionHelper.ActivateView(_regionManager, "MonitorRegion", "TrackMonitorView");
            //轨迹侧边栏
            RegionHelper.ActivateView(_regionManager, "LeftSideBarRegion", "TrackSideBarView");
        }
    }
}
