namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// The client themes; the values are those of CommonStructs.ThemeType, as stored in the
    /// settings.
    /// </summary>
    public enum Theme
    {
        Classic = CommonStructs.ThemeType.Classic,
        IOS = CommonStructs.ThemeType.IOS
    }
}
