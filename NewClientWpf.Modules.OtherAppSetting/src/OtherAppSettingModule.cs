/*
 * Shows the settings page as a Prism module that loads on demand. The constructor fetches the
 * event aggregator and region manager from the service locator and subscribes to LoadModuleEvent
 * straight away. Initialize places the settings view in the main content region, registers it with
 * RegionHelper and activates it. Both that path and the load-event handler then call
 * DeactivateViews, which hides the side-bar, monitor and right-hand views that other modules put
 * into the shared regions.
 */
using System;
using System.ComponentModel.Composition;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;
using CommonServiceLocator;
using NewClientWpf.Modules.OtherAppSetting.Views;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.CommonStructs;

// The settings page: the client setting code of the settings permissions and the config switch.
[assembly: FuncModule(ModuleName = "OtherAppSettingModule", ModuleUiNameKey = "ModuleSetting", ModuleDesc = "Setting", ModuleType = 0,
    Index = (int)MenuViewIndex.Setting, PermissionCode = PermissionCode.ClientSetting, XmlCode = XmlCode.Config)]

namespace NewClientWpf.Modules.OtherAppSetting
{
    /// <summary>
    /// With OnDemand, Initialize runs only when this module is requested, not at startup; the
    /// constructor's subscription lets each later LoadModuleEvent bring the page back.
    /// </summary>
    [ModuleExport(typeof(OtherAppSettingModule), InitializationMode = InitializationMode.OnDemand)]
    public class OtherAppSettingModule : IModule
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// Services come from the service locator, not from constructor parameters, so the locator
        /// must be set up before MEF builds this module.
        /// </summary>
        [ImportingConstructor]
        public OtherAppSettingModule()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();

            Subscribe();
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog { Content = "RecordModule initialized." });
            
            var systemSettingView = ServiceLocator.Current.GetInstance<SystemSettingView>();
            // The view is added under the name "SystemSettingView"; the load-event handler finds
            // it again by this name, so the strings here and in Subscribe must match.
            _regionManager.Regions["MainContentRegion"].Add(systemSettingView, "SystemSettingView");
            RegionHelper.AddView("SystemSettingView", systemSettingView);
            // default view
            _regionManager.Regions["MainContentRegion"].Activate(systemSettingView);

            // Deactivation runs after the settings view is active, so the shared regions are left
            // showing none of the other modules' panels.
            DeactivateViews();
        }

        /// <summary>
        /// Each lookup is by region name and view name. A view whose module never added it comes
        /// back null and is skipped, so this works whichever other modules are loaded.
        /// </summary>
        private void DeactivateViews()
        {
            // other module left region
            var leftMapPanelView = RegionHelper.GetView(_regionManager, "LeftSideBarRegion", "MapControlPanelView");
            if (leftMapPanelView != null)
            {
                _regionManager.Regions["LeftSideBarRegion"].Deactivate(leftMapPanelView);
            }
            // MediaRecord view
            var mediaRecordView = RegionHelper.GetView(_regionManager, "LeftSideBarRegion", "RecordSideBarView");
            if (mediaRecordView != null)
            {
                _regionManager.Regions["LeftSideBarRegion"].Deactivate(mediaRecordView);
            }
            // track view
            var trackView = RegionHelper.GetView(_regionManager, "LeftSideBarRegion", "TrackSideBarView");
            if (trackView != null)
            {
                _regionManager.Regions["LeftSideBarRegion"].Deactivate(trackView);
            }
            // other module center region
            var mapMonitorView = RegionHelper.GetView(_regionManager, "MonitorRegion", "MapMonitorView");
            if (mapMonitorView != null)
            {
                _regionManager.Regions["MonitorRegion"].Deactivate(mapMonitorView);
            }

            // track view
            var trackMonitorView = RegionHelper.GetView(_regionManager, "MonitorRegion", "TrackMonitorView");
            if (trackMonitorView != null)
            {
                _regionManager.Regions["MonitorRegion"].Deactivate(trackMonitorView);
            }

            // MediaRecord view
            var mediaRecordMonitorView = RegionHelper.GetView(_regionManager, "MonitorRegion", "RecordMonitorView");
            if (mediaRecordMonitorView != null)
            {
                _regionManager.Regions["MonitorRegion"].Deactivate(mediaRecordMonitorView);
            }
            // right
            var rightMapView = RegionHelper.GetView(_regionManager, "RightSideBarRegion", "MapView");
            if (rightMapView != null)
            {
                _regionManager.Regions["RightSideBarRegion"].Deactivate(rightMapView);
            }

            var videoView = RegionHelper.GetView(_regionManager, "RightSideBarRegion", "VideoView");
            if (videoView != null)
            {
                _regionManager.Regions["RightSideBarRegion"].Deactivate(videoView);
            }
        }

        private void Subscribe()
        {
            // Passing true keeps a strong reference to the handler, so the lambda stays subscribed
            // even though nothing else holds it.
            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe(moduleName =>
            {
                // Only requests naming this module go on; the name must equal ModuleName in the
                // FuncModule attribute above.
                if (moduleName != "OtherAppSettingModule")
                {
                    return;
                }
                RegionHelper.ActivateView(_regionManager, "MainContentRegion", "SystemSettingView");
                DeactivateViews();
            }, true);
        }
    }
}
