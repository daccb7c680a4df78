using System.Linq;
using System.Reflection;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Modules.OtherAppSetting;
using NewClientWpf.Modules.Record;
using NewClientWpf.Modules.Track;
using NewClientWpf.Service;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Xunit;

/// <summary>
/// The main toolbar's entries, as the module assemblies declare them, against the local switches
/// of ivmsCfg.xml beside the tests. The toolbar view model and the shell that loads the modules
/// are WPF types and do not load here.
/// </summary>
public class ToolBarTests
{
    /// <summary>
    /// Once the user's roles are loaded, MainToolBarViewModel removes each entry that
    /// HasPermission(PermissionCode, XmlCode) refuses, so the module turned off in ivmsCfg.xml
    /// leaves the toolbar. A press publishes LoadModuleEvent with the entry's name, which the
    /// shell hands to the module manager: the name of the OnDemand module each assembly exports.
    /// </summary>
    [Fact]
    public void AModuleTurnedOffLeavesTheToolbarAndEachEntryNamesItsOnDemandModule()
    {
        var modules = new[] { typeof(TrackModule), typeof(RecordModule), typeof(OtherAppSettingModule) };
        var entries = modules.Select(m => m.Assembly.GetCustomAttributes<FuncModuleAttribute>().Single()).ToList();
        UserPrivilegeManager.Instance.LoadUserPrivileges(1, string.Join(",", entries.Select(e => e.PermissionCode)));

        Assert.Equal(new[] { "RecordModule", "OtherAppSettingModule" },
            entries.Where(e => UserPrivilegeManager.Instance.HasPermission(e.PermissionCode, e.XmlCode)).Select(e => e.ModuleName));

        var exports = modules.Select(m => m.GetCustomAttribute<ModuleExportAttribute>()).ToList();
        Assert.Equal(entries.Select(e => e.ModuleName), exports.Select(e => e.ModuleName));
        Assert.All(exports, e => Assert.Equal(InitializationMode.OnDemand, e.InitializationMode));
    }
}
