using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Main type of the device log entries.
    /// </summary>
    public enum USER_LOG_TYPE
    {
        DEV_TYPE = UserLogDef.USRLOG_MAIN_TYPE_DEVICE_CTRL
    }
}
