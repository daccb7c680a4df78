namespace NewClientWpf.Util
{
    /// <summary>
    /// Values of VideoParaHelper.ViewLocation. LeftSideBar: the video module's own page, with the
    /// device tree in the left side bar and the chosen split-screen layout. FullScreen: the map
    /// monitoring page, with the video view in its side bar as one column of four windows (the
    /// value the map module publishes when it moves the video view there).
    /// </summary>
    public enum ViewLocationEnum
    {
        LeftSideBar = 0,
        FullScreen = 1
    }
}
