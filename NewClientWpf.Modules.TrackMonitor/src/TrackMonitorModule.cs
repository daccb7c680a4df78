/*
 * Plugs the track monitor into the shell. Prism loads this MEF-exported module as soon as it is
 * available. Its Initialize logs a startup entry, resolves the view from the service locator and
 * places that view in the monitor region.
 */
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;
using System.ComponentModel.Composition;
using NewClientWpf.Model;
using NewClientWpf.Modules.TrackMonitor.View;
using NewClientWpf.Util;
using NewClientWpf.PubStubEvents;
using CommonServiceLocator;

namespace NewClientWpf.Modules.TrackMonitor
{
    [ModuleExport(typeof(TrackMonitorModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class TrackMonitorModule : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;

        [ImportingConstructor]
        public TrackMonitorModule(
            IRegionManager regionManager,
            IEventAggregator eventAggregator
            )
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog { Content = "TrackMonitorModule initialized." });

            var trackMonitorView = ServiceLocator.Current.GetInstance<TrackMonitorView>();
            // The region named MonitorRegion must already be registered when Initialize runs, and
            // the view is then also recorded with RegionHelper under the same name.
            _regionManager.Regions["MonitorRegion"].Add(trackMonitorView, "TrackMonitorView");
            RegionHelper.AddView("TrackMonitorView", trackMonitorView);
        }
    }
}
