namespace NewClientWpf.Modules.Record.View
{
    /// <summary>
    /// Aspect of the picture in a record pane: the whole pane, 4:3 or 16:9.
    /// </summary>
    public enum VideoScale
    {
        Full,
        FourToThree,
        SixteenToNine
    }
}
