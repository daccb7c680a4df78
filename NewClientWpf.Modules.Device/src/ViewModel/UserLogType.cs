using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Main type of a user-operation log entry (the group of log-in, map marker and account entries).
    /// </summary>
    public static class UserLogType
    {
        public const int 操作类型 = UserLogDef.USRLOG_MAIN_TYPE_LOGIN;
    }
}
