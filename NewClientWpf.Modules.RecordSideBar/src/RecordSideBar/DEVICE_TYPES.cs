namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// Device types (DeviceModel.DevType) the record search names: the video recorder the device
    /// picker shows (11), and the vehicle recorder that speaks JT/T 1078 without being one of the
    /// JT types of CommonHelper.IsJtDev (17).
    /// </summary>
    public enum DEVICE_TYPES
    {
        DEV_HDVR = 11,
        DEV_BLACKBOX_JT = 17
    }
}
