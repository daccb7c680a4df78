// Stand-in for Prism's MEF module manager, written for this build.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Prism.Modularity;

namespace Prism.Mef
{
    /// <summary>
    /// Finds the [ModuleExport] modules in the container and initializes each once: the
    /// WhenAvailable ones at start, the OnDemand ones when loaded by name, dependencies first.
    /// </summary>
    internal class MefModuleManager : IModuleManager
    {
        private readonly CompositionContainer _container;
        private Dictionary<string, Lazy<IModule, IDictionary<string, object>>> _modules;
        private readonly HashSet<string> _initialized = new HashSet<string>();
        private readonly HashSet<string> _loading = new HashSet<string>();

        public MefModuleManager(CompositionContainer container)
        {
            _container = container;
        }

        public void Run()
        {
            foreach (var module in Modules.ToList())
            {
                if (Metadata(module.Value, "InitializationMode", InitializationMode.WhenAvailable) == InitializationMode.WhenAvailable)
                {
                    LoadModule(module.Key);
                }
            }
        }

        public void LoadModule(string moduleName)
        {
            if (_initialized.Contains(moduleName)) return;
            if (!Modules.TryGetValue(moduleName, out var module))
            {
                throw new InvalidOperationException($"No module named '{moduleName}' is exported.");
            }
            if (!_loading.Add(moduleName))
            {
                throw new InvalidOperationException($"Module '{moduleName}' depends on itself through its dependencies.");
            }
            try
            {
                foreach (var dependency in Metadata(module, "DependsOnModuleNames", new string[0]))
                {
                    LoadModule(dependency);
                }
                module.Value.Initialize();
                _initialized.Add(moduleName);
            }
            finally
            {
                _loading.Remove(moduleName);
            }
        }

        /// <summary>The exported modules by name, read from the container when first needed.</summary>
        private Dictionary<string, Lazy<IModule, IDictionary<string, object>>> Modules
        {
            get
            {
                if (_modules == null)
                {
                    _modules = new Dictionary<string, Lazy<IModule, IDictionary<string, object>>>();
                    foreach (var export in _container.GetExports<IModule, IDictionary<string, object>>())
                    {
                        var name = Metadata<string>(export, "ModuleName", null);
                        if (name != null && !_modules.ContainsKey(name)) _modules.Add(name, export);
                    }
                }
                return _modules;
            }
        }

        private static T Metadata<T>(Lazy<IModule, IDictionary<string, object>> export, string key, T fallback)
        {
            return export.Metadata.TryGetValue(key, out object value) && value is T typed ? typed : fallback;
        }
    }
}
