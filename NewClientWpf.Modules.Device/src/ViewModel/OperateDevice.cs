using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Sub types of the device-control log entries.
    /// </summary>
    public enum OperateDevice
    {
        DevPtzControl = UserLogDef.USRLOG_DEV_CTRL_SUB_TYPE_SEND_PTZ
    }
}
