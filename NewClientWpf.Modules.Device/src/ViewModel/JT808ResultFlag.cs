namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Result of a JT/T 808 general reply: 0 is success.
    /// </summary>
    public enum JT808ResultFlag
    {
        OprateSucceed = 0
    }
}
