namespace NewClientWpf.Modules.Record.Enums
{
    /// <summary>
    /// Sound state of a player pane.
    /// </summary>
    public enum PlayVoice
    {
        VoiceOpen,
        VoiceClose
    }
}
