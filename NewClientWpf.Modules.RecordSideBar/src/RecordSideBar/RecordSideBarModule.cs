/*
 * A Prism module exported through MEF and initialized as soon as it is available. It receives the
 * region manager and a log4net logger by constructor import. Initialize resolves the
 * RecordSideBarView, places it in the "LeftSideBarRegion" region under the name
 * "RecordSideBarView", and records the same instance with RegionHelper under that name.
 */
using System.ComponentModel.Composition;
using log4net;
using CommonServiceLocator;
using NewClientWpf.Modules.RecordSideBar.View;
using NewClientWpf.Util;
using Prism.Modularity;
using Prism.Mef.Modularity;
using Prism.Regions;

namespace NewClientWpf.Modules.RecordSideBar
{
    [ModuleExport(typeof(RecordSideBarModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class RecordSideBarModule : IModule
    {
        private readonly ILog _loggerFacade;
        private readonly IRegionManager _regionManager;

        [ImportingConstructor]
        public RecordSideBarModule(IRegionManager regionManager, ILog loggerFacade)
        {
            _regionManager = regionManager;
            _loggerFacade = loggerFacade;
        }

        public void Initialize()
        {
            _loggerFacade.Debug("RecordSideBarModule initialized.");

            // One resolved instance is shared by the region and RegionHelper, so both refer to the
            // same view.
            var vd = ServiceLocator.Current.GetInstance<RecordSideBarView>();
            _regionManager.Regions["LeftSideBarRegion"].Add(vd, "RecordSideBarView");
            RegionHelper.AddView("RecordSideBarView", vd);
        }
    }
}
