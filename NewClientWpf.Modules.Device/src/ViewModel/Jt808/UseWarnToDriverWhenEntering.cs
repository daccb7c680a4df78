namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area flag: warn the driver on entering.
    /// </summary>
    public enum UseWarnToDriverWhenEntering
    {
        Valid = 1
    }
}
