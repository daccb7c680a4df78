namespace NewClientWpf.Modules.Record.Enums
{
    /// <summary>
    /// Key-frame state of a player pane. ALL is the state in which all frames are shown, so the
    /// key-frame toggle of the player bar asks for key frames only from it.
    /// </summary>
    public enum PlayIFrameEnum
    {
        NotIFrame,
        IFrame,
        ALL = NotIFrame
    }
}
