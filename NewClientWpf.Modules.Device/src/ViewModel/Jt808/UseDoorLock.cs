namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area flag: door lock in use.
    /// </summary>
    public enum UseDoorLock
    {
        Valid = 1
    }
}
