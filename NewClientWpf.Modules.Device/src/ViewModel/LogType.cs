using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Main types of the user log.
    /// </summary>
    public enum LogType
    {
        OperateDevice = UserLogDef.USRLOG_MAIN_TYPE_DEVICE_CTRL
    }
}
