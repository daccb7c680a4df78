namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Device type codes held in DeviceModel.DevType; 12 is a 2019-standard JT808 terminal.
    /// </summary>
    public enum DevTypes
    {
        AtsCar = 12
    }
}
