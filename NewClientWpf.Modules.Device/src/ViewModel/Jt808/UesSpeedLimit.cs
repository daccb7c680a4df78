namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area or route flag: speed limit in use.
    /// </summary>
    public enum UesSpeedLimit
    {
        Valid = 1
    }
}
