namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Route point flag: driving time limits in use.
    /// </summary>
    public enum UseDrivingTime
    {
        Valid = 1
    }
}
