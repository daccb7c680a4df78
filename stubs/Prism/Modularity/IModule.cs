// Stand-in for Prism's module contracts, written for this build.
namespace Prism.Modularity
{
    /// <summary>A module: the bootstrapper builds it through the container and calls Initialize once.</summary>
    public interface IModule
    {
        void Initialize();
    }

    public enum InitializationMode
    {
        /// <summary>Initialized when the bootstrapper runs.</summary>
        WhenAvailable,

        /// <summary>Initialized on the first IModuleManager.LoadModule call that names it.</summary>
        OnDemand
    }

    public interface IModuleManager
    {
        /// <summary>Initializes the named module, after the modules it depends on, unless that was done before.</summary>
        void LoadModule(string moduleName);
    }
}
