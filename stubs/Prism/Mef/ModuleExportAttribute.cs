// Stand-in for Prism's MEF module export attribute, written for this build.
using System;
using System.ComponentModel.Composition;
using Prism.Modularity;

namespace Prism.Mef.Modularity
{
    /// <summary>
    /// Exports a class as an IModule; its properties travel as MEF metadata, read by the
    /// bootstrapper's module manager. The module name is the class name.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ModuleExportAttribute : ExportAttribute
    {
        public ModuleExportAttribute(Type moduleType) : base(typeof(IModule))
        {
            ModuleType = moduleType ?? throw new ArgumentNullException(nameof(moduleType));
            ModuleName = moduleType.Name;
        }

        public string ModuleName { get; }

        public Type ModuleType { get; }

        public InitializationMode InitializationMode { get; set; } = InitializationMode.WhenAvailable;

        public string[] DependsOnModuleNames { get; set; } = new string[0];
    }
}
