using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Extended parameters holding the terminal hardware group.
    /// </summary>
    public class CommonExtParams
    {
        [JsonProperty("hardwareManagerParams")]
        public HardwareManagerParams HardwareParams { get; set; } = new HardwareManagerParams();
    }
}
