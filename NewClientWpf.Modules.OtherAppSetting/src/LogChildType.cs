using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.OtherAppSetting
{
    /// <summary>
    /// Sub type of a user log entry.
    /// </summary>
    public enum LogChildType
    {
        ModifyPwd = UserLogDef.USRLOG_LOGIN_SUB_TYPE_MODIFY_PASSWORD
    }
}
