namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// Offset of a search failure's reason code in the error texts (ErrorHelper.GetErrorString):
    /// the shipped error table starts at 10000.
    /// </summary>
    public enum ERROR_REASON
    {
        ERROR_BASE_NOTSUPPORTED = 10000
    }
}
