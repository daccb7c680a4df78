using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Sub types of the user-operation log entries the marker dialog writes.
    /// </summary>
    public enum ModuleModifyUserlog
    {
        dimensionEventEvidence = UserLogDef.USRLOG_LOGIN_SUB_TYPE_ADD_MAP_MARKER
    }
}
