namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Failure results of an unlock reply; any other result is success.
    /// </summary>
    public enum ECsID
    {
        Failed = 1,
        PwdError = 3
    }
}
