using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.OtherAppSetting
{
    /// <summary>
    /// Main type of a user log entry (the user operations whose sub types include the password
    /// change).
    /// </summary>
    public enum UserLogTypeEnum
    {
        Edit = UserLogDef.USRLOG_MAIN_TYPE_LOGIN
    }
}
