namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area flag: warn the driver on entering.
    /// </summary>
    public enum UseWarnToDriverWhenEntering
    {
        Invalid = 0,
        Valid = 1
    }
}
