namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Status of a JT808 request reply; 0 is success.
    /// </summary>
    public enum Jt808StreamStatus
    {
        Success = 0
    }
}
