namespace NewClientWpf.Modules.Video.Manage
{
    /// <summary>
    /// What a tab showed before one window was shown alone: the first window shown and the
    /// layout (cmd), restored when the window leaves full screen.
    /// </summary>
    public class FullScreenInfo
    {
        public int ShowIndex;
        public int cmd;
    }
}
