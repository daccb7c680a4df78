namespace NewClientWpf.Modules.Record.Enums
{
    /// <summary>
    /// Device types (DeviceModel.DevType) the record player treats apart. Car (17) is the vehicle
    /// recorder that speaks JT/T 1078 without being one of the JT types of CommonHelper.IsJtDev,
    /// so its recordings are played as JT recordings.
    /// </summary>
    public enum DeviceTypeEnum
    {
        Car = 17
    }
}
