/*
 * Prism module, exported through MEF and initialized as soon as it is available, that puts the map
 * monitor view into the shell. Initialize logs its start, resolves MapMonitorView and
 * ConfirmAlarmViewModel from the service locator, then adds the view to MonitorRegion under the
 * name MapMonitorView and records it with RegionHelper under that same name.
 */
using System.ComponentModel.Composition;
using CommonServiceLocator;
using NewClientWpf.Model;
using NewClientWpf.Modules.MapMonitor.View;
using NewClientWpf.Modules.MapMonitor.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using Prism.Modularity;
using Prism.Mef.Modularity;
using Prism.Regions;

namespace NewClientWpf.Modules.MapMonitor
{
    [ModuleExport(typeof(MapMonitorModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class MapMonitorModule : IModule
    {
        #region private fields

        private readonly IEventAggregator _eventAggregator;

        private readonly IRegionManager _regionManager;

        #endregion

        #region ctor

        /// <summary>
        /// MEF supplies the region manager and event aggregator through this constructor.
        /// </summary>
        [ImportingConstructor]
        public MapMonitorModule(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
        }

        #endregion

        #region public method

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog { Content = "MapMonitorModule initialized." });
            var v = ServiceLocator.Current.GetInstance<MapMonitorView>();
            // Made now, so the first alarm to confirm is listed before its window is first shown.
            ServiceLocator.Current.GetInstance<ConfirmAlarmViewModel>();

            // The MonitorRegion region must already be registered in the shell by the time
            // Initialize runs.
            _regionManager.Regions["MonitorRegion"].Add(v, "MapMonitorView");
            RegionHelper.AddView("MapMonitorView", v);
        }

        #endregion
    }
}
