namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// One imported row of the SIM sheet: the plate, the device it matched (empty when none) and the new SIM number.
    /// </summary>
    public class ModifySimDataModel
    {
        public string DevId { get; set; }
        public string DevName { get; set; }
        public string DevSim { get; set; }
    }
}
