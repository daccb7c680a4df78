namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// One point of the oil sensor calibration table: the sensor scale and the fuel capacity it stands for.
    /// </summary>
    public class CalibrateOilParamsItemModel
    {
        public int Index { get; set; }
        public int ScaleValue { get; set; }
        public int FuelValue { get; set; }
    }
}
