namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Device identity of the "[BaseSetup]" block: device id, plate, SIM card, driver and vehicle
    /// numbers, mileage counting.
    /// </summary>
    public class DeviceInfoModel : BlockParamModel
    {
        public DeviceInfoModel() : base("BaseSetup")
        {
        }
    }
}
