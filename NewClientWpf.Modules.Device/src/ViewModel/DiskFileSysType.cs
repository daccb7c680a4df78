namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// File system of a disk in the device's extended disk list ("DiskFileSysType" + value names it).
    /// </summary>
    public enum DiskFileSysType
    {
        UnKnown = 0,
        Fat12 = 1,
        Fat16 = 2,
        Fat32 = 3,
        Reserved = 4
    }
}
