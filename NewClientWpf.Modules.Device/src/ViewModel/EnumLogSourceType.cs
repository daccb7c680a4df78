using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Where a user log entry comes from.
    /// </summary>
    public enum EnumLogSourceType
    {
        LST_PC = UserLogDef.USRLOG_SOURCE_TYPE_CLIENT
    }
}
