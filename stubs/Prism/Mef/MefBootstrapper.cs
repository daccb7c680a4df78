// Stand-in for Prism's MEF bootstrapper, written for this build.
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using CommonServiceLocator;
using Prism.Events;
using Prism.Modularity;
using Prism.Regions;

namespace Prism.Mef
{
    /// <summary>
    /// Starts a MEF application: builds the container from the catalogs, registers the shared
    /// services, points the ServiceLocator at the container, creates the shell and then
    /// initializes the modules.
    /// </summary>
    public abstract class MefBootstrapper
    {
        protected AggregateCatalog AggregateCatalog { get; private set; }

        protected CompositionContainer Container { get; private set; }

        protected DependencyObject Shell { get; private set; }

        public void Run()
        {
            AggregateCatalog = new AggregateCatalog();
            ConfigureAggregateCatalog();
            Container = new CompositionContainer(AggregateCatalog);
            ConfigureContainer();
            var locator = new MefServiceLocatorAdapter(Container);
            ServiceLocator.SetLocatorProvider(() => locator);

            Shell = CreateShell();
            var moduleManager = Container.GetExportedValue<IModuleManager>() as MefModuleManager;
            moduleManager?.Run();
        }

        /// <summary>Adds the catalogs the container is built from.</summary>
        protected virtual void ConfigureAggregateCatalog()
        {
        }

        protected virtual void ConfigureContainer()
        {
            RegisterBootstrapperProvidedTypes();
        }

        /// <summary>Exports the catalog, event aggregator, region manager and module manager.</summary>
        protected virtual void RegisterBootstrapperProvidedTypes()
        {
            Container.ComposeExportedValue(AggregateCatalog);
            Container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
            Container.ComposeExportedValue<IRegionManager>(new RegionManager());
            Container.ComposeExportedValue<IModuleManager>(new MefModuleManager(Container));
        }

        protected abstract DependencyObject CreateShell();
    }
}
