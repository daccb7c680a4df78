namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// State of a disk in the device's extended disk list ("DiskStatusType" + value names it).
    /// </summary>
    public enum DiskStatusType
    {
        UnKnown = 0,
        Valid = 1,
        NeedFormat = 2,
        NoAvailed = 3,
        NoSpace = 4,
        NoExist = 5
    }
}
