namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area flag: report to the platform on entering.
    /// </summary>
    public enum UseNotifyToPlatformWhenEntering
    {
        Valid = 1
    }
}
