namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Popup kinds of the video windows, as PopupWindowType values: a message with one button, and
    /// a reminder that asks to confirm before a running talk-back, monitor or broadcast is closed.
    /// </summary>
    public enum PopupWindowTypeEnum
    {
        SimpleDialog = PopupWindowType.Message,
        CloseTabRemindWindow = PopupWindowType.Warning
    }
}
