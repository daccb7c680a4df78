namespace NewClientWpf.Modules.Video.Manage
{
    /// <summary>
    /// Payload of FullScreenEvent: the window (index in the current tab) that a double-click
    /// shows alone, or that goes back to the saved layout.
    /// </summary>
    public class FullScreenModel
    {
        public int Index { get; set; }
    }
}
