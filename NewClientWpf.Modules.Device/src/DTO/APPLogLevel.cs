namespace DTO
{
    /// <summary>
    /// Device application log level, written as its number (the values of AppLogLevel).
    /// </summary>
    public enum APPLogLevel
    {
        Error = 1,
        Warn = 2,
        Info = 3,
        Debug = 4
    }
}
