namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// Items of the map engine's tool bar that the client switches itself.
    /// </summary>
    public enum ToolBarMenu
    {
        FullScreen = 5
    }
}
