using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Epidemic control group of the extended parameters: the body temperature threshold in
    /// hundredths of a degree and the nucleic acid test time limit.
    /// </summary>
    public class EpidemicManagerParams
    {
        [JsonProperty("bodyTemperatureThsld")]
        public int TemperatureThreshold { get; set; }

        [JsonProperty("nucleicacidTimeOverLimit")]
        public int NucleicAcidTimeOverLimit { get; set; }
    }
}
