namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Error code of a JT808 request reply; 0 is no error.
    /// </summary>
    public enum NetResponseStatus
    {
        None = 0
    }
}
