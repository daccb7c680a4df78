/*
 * An empty terminal control model that, unlike the other models, does not derive from
 * ObservableBase.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtTerminalControlModel
    {
        
    }
}
