namespace NewClientWpf.Util
{
    /// <summary>
    /// Peripheral (active safety) protocol of a device, DeviceModel.PeripheralProtocol. SawSingle
    /// devices report no vehicle state bits; AlarmMonitorHelper skips the state text of
    /// protocol 13 for the same reason.
    /// </summary>
    public enum PeripheralProtocolType
    {
        SawSingle = 13,
    }
}
