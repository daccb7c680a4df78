namespace NewClientWpf.Modules.Record.Enums
{
    /// <summary>
    /// State of a player pane: Clear holds no file, Stop holds one that can be played again.
    /// </summary>
    public enum PlayStatuEnum
    {
        Clear,
        Play,
        Pause,
        Stop
    }
}
