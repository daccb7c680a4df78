using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Modules.Record.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;

[assembly: FuncModule(ModuleName = "RecordModule", ModuleUiNameKey = "ModuleRecord", ModuleDesc = "Record", ModuleType = 0,
    Index = (int)MenuViewIndex.Record, PermissionCode = PermissionCode.RecordPlayBack, XmlCode = XmlCode.Record)]

namespace NewClientWpf.Modules.Record
{
    /// <summary>
    /// The record page of the tool bar: the multi-window player (RecordMultipleView) in the main
    /// region, with the record search side bar (RecordSideBarModule) and the result and download
    /// lists (RecordMonitorModule) shown beside it. Loaded on demand after those two modules, so
    /// their views are already registered by name.
    /// </summary>
    [ModuleExport(typeof(RecordModule), DependsOnModuleNames = new[] { "RecordMonitorModule", "RecordSideBarModule" }, InitializationMode = InitializationMode.OnDemand)]
    public class RecordModule : IModule
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;

        [ImportingConstructor]
        public RecordModule(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            Subscribe();
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
            {
                Content = "RecordModule initialized."
            });

            var recordView = ServiceLocator.Current.GetInstance<RecordMultipleView>();
            _regionManager.Regions["MainContentRegion"].Add(recordView, "RecordMultipleView");
            RegionHelper.AddView("RecordMultipleView", recordView);
            EnsureViews();
            ActivateViews();
        }

        private void Subscribe()
        {
            // Every module receives this event; only the record page's name switches to it.
            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe(moduleName =>
            {
                if (moduleName != "RecordModule") return;

                Task.Run(() =>
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        EnsureViews();
                        ActivateViews();
                    });
                });
            }, true);
        }

        /// <summary>
        /// Puts the record views back into their regions when another page took them out.
        /// </summary>
        private void EnsureViews()
        {
            EnsureView("MainContentRegion", "RecordMultipleView");
            EnsureView("MonitorRegion", "RecordMonitorView");
            EnsureView("LeftSideBarRegion", "RecordSideBarView");
        }

        private void EnsureView(string regionName, string viewName)
        {
            if (RegionHelper.GetView(_regionManager, regionName, viewName) != null) return;
            // The player stays in the full-screen region while it is shown there.
            if (viewName == "RecordMultipleView" && RegionHelper.GetView(_regionManager, "FullScreenRegion", viewName) != null) return;
            var view = RegionHelper.GetView(viewName);
            if (view != null)
            {
                _regionManager.Regions[regionName].Add(view, viewName);
            }
        }

        private void ActivateViews()
        {
            RegionHelper.ActivateView(_regionManager, "MainContentRegion", "RecordMultipleView");
            RegionHelper.ActivateView(_regionManager, "MonitorRegion", "RecordMonitorView");
            RegionHelper.ActivateView(_regionManager, "LeftSideBarRegion", "RecordSideBarView");
        }
    }
}
