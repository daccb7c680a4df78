namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area flag: warn the driver on leaving.
    /// </summary>
    public enum UseWarnToDriverWhenLeaving
    {
        Valid = 1
    }
}
