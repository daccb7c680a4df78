namespace NewClientWpf
{
    /// <summary>
    /// Privilege codes of the client's functions that the shell checks itself.
    /// </summary>
    public enum ModuleFlags
    {
        /// <summary>The talk-back privilege (623, as the talk-back menus check it).</summary>
        DigitalTalkback = 623
    }
}
