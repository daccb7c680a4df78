using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// One point of an oil calibration table as sent: sensor scale and fuel capacity.
    /// </summary>
    public class CalibrationRecord
    {
        [JsonProperty("scale")]
        public int Scale { get; set; }

        [JsonProperty("capacity")]
        public int Capacity { get; set; }
    }
}
