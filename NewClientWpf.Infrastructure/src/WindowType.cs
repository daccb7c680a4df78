namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Values of PopupWindowModel.WindowType under the names some screens use; the values are those
    /// of PopupWindowType.
    /// </summary>
    public static class WindowType
    {
        public const int Warn = PopupWindowType.Warning;
        public const int PopupDialog = PopupWindowType.Warning;
        public const int SimplePopup = PopupWindowType.SimpleWindow;
        public const int SimplePopupDialog = PopupWindowType.SimpleWindow;
    }
}
