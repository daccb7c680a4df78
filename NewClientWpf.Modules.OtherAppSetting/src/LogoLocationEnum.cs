namespace NewClientWpf.Modules.OtherAppSetting
{
    /// <summary>
    /// Where the client logo stands on the tool bar: the CONFIG/CLIENTLOGOLAYOUT value that the
    /// tool bar reads (0 left, 1 right).
    /// </summary>
    public enum LogoLocationEnum
    {
        Left = 0,
        Right = 1
    }
}
