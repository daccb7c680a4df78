namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Device kinds (DeviceModel.DevType) that take a GPS report interval: video terminal, handheld, network device.
    /// </summary>
    public enum EnumDevGroupTypes
    {
        MDVR = 1,
        HH_2 = 2,
        NET_DEV = 3
    }
}
