namespace NewClientWpf.Apis
{
    /// <summary>
    /// Device type codes (DeviceModel.DevType) of the media SDK that choose how a live stream is
    /// opened: an ADAS device is opened through the JT/T 1078 call like the JT devices. The value
    /// is the one device type code that no other part of the client names.
    /// </summary>
    public enum DdsProtocol
    {
        DDS_DEVICE_ADAS = 9
    }
}
