/*
 * Registers the main toolbar view with the Prism region named MainToolBarRegion when the module
 * initializes. The region manager and logger are resolved from the service locator in the
 * constructor.
 */
using log4net;
using CommonServiceLocator;
using NewClientWpf.Modules.MainToolBar.View;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;
using System.ComponentModel.Composition;

namespace NewClientWpf.Modules.MainToolBar
{
    [ModuleExport(typeof(MainToolBarModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class MainToolBarModule : IModule
    {
        private readonly ILog _loggerFacade;
        private readonly IRegionManager _regionManager;

        [ImportingConstructor]
        public MainToolBarModule()
        {
            _regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            _loggerFacade = ServiceLocator.Current.GetInstance<ILog>();
        }

        public void Initialize()
        {
            _loggerFacade.Debug("MainToolBarModule loaded.");
            // The lambda resolves the view from the service locator only when the region asks for
            // it, not during Initialize.
            _regionManager.RegisterViewWithRegion("MainToolBarRegion", () => ServiceLocator.Current.GetInstance<MainToolBarView>());
        }
    }
}
