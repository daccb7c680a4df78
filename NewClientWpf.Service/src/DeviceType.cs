namespace NewClientWpf.Service
{
    /// <summary>
    /// Device type codes (DeviceModel.DevType) that the device manager treats apart: 13 and 14 are
    /// the T-BOX terminals whose position comes with the extended GPS, 17 the T-BOX test device
    /// kept with the JT/T 808 states, 16 the China-Russia public transport device whose status
    /// words carry platform alarms.
    /// </summary>
    public static class DeviceType
    {
        public enum EnumDeviceType
        {
            MAN = 13,
            TDA = 14,
            ChinaRussiaPublicTransport = 16,
            TestTboxAmr = 17
        }
    }
}
