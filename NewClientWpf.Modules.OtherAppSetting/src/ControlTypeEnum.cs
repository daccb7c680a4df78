using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.OtherAppSetting
{
    /// <summary>
    /// PopupWindowModel.WindowType values under the names the settings pages use.
    /// </summary>
    public static class ControlTypeEnum
    {
        public const int SimpleDialog = PopupWindowType.Message;
    }
}
