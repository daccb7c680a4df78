using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Sub types of the device log entries of the video colour dialog.
    /// </summary>
    public enum DEV_LOG
    {
        READING_DEV_COLOR = UserLogDef.USRLOG_DEV_CTRL_SUB_TYPE_GET_VIDEO_COLOR,
        SETTING_DEV_COLOR = UserLogDef.USRLOG_DEV_CTRL_SUB_TYPE_SET_VIDEO_COLOR
    }
}
