namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Kind of a disk in the device's extended disk list ("DiskTypeExt" + value names it).
    /// </summary>
    public enum DiskTypeExt
    {
        UnKnown = 0,
        LocDisk = 1,
        NetDisk = 2,
        USBDisk = 3
    }
}
