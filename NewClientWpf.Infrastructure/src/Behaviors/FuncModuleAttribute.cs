using System;

namespace NewClientWpf.Infrastructure.Behaviors
{
    /// <summary>
    /// Declares a function module of a module assembly for the tool bar.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class FuncModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
        public string ModuleUiNameKey { get; set; }
        public string ModuleDesc { get; set; }
        public int ModuleType { get; set; }
        public int Index { get; set; }
        public int Level { get; set; }
        public string PermissionCode { get; set; }
        public string XmlCode { get; set; }
        public bool IsSelected { get; set; }
    }
}
