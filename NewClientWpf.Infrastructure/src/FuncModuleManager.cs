using System.Collections.Generic;

namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// The function modules found in the module assemblies at start.
    /// </summary>
    public class FuncModuleManager
    {
        public List<FuncModule> FuncModules { get; set; } = new List<FuncModule>();
    }
}
