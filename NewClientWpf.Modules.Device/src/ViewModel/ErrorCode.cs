namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Result code of a device command reply.
    /// </summary>
    public enum ErrorCode
    {
        Success = 0
    }
}
