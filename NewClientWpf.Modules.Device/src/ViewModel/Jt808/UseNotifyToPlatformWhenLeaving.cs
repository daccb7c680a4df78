namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area flag: report to the platform on leaving.
    /// </summary>
    public enum UseNotifyToPlatformWhenLeaving
    {
        Valid = 1
    }
}
