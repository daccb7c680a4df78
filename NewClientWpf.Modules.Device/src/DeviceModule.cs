/*
 * Registers the device module with Prism through MEF, and when Prism initializes it, places the
 * map control panel in the left side bar. The region manager and logger arrive through the
 * importing constructor. Initialize then resolves MapControlPanelView from the service locator,
 * adds it to "LeftSideBarRegion" under the name "MapControlPanelView", and records it with
 * RegionHelper under that same name.
 */
using log4net;
using CommonServiceLocator;
using Prism.Modularity;
using Prism.Mef.Modularity;
using Prism.Regions;
using System.ComponentModel.Composition;
using NewClientWpf.Modules.Device.View;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device
{
	[ModuleExport(typeof(DeviceModule))]
	public class DeviceModule: IModule
	{
        /// <summary>
        ///     Logger facade.
        /// </summary>
        private readonly ILog _loggerFacade;

        /// <summary>
        ///     Region manager.
        /// </summary>
        private readonly IRegionManager _regionManager;

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="regionManager">Region manager.</param>
        /// <param name="loggerFacade">Logger facade.</param>
        [ImportingConstructor]
        public DeviceModule(IRegionManager regionManager, ILog loggerFacade)
        {
            _regionManager = regionManager;
            _loggerFacade = loggerFacade;
        }

        /// <summary>
        ///     Initialize module.
        /// </summary>
        public void Initialize()
        {
            _loggerFacade.Debug("DeviceModule initialized.");

            var defaultDeviceView = ServiceLocator.Current.GetInstance<MapControlPanelView>();
            // The region is looked up by name, so the shell must already have registered a region
            // called LeftSideBarRegion before this module initializes.
            _regionManager.Regions["LeftSideBarRegion"].Add(defaultDeviceView, "MapControlPanelView");
            RegionHelper.AddView("MapControlPanelView", defaultDeviceView);
        }
    }
}
