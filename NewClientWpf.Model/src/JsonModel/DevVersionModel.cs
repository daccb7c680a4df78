/*
 * Reads a device version report with device and plate ids, software and hardware version strings,
 * and the AI module version and match state. Each JSON key equals its property name, and the
 * attributes keep the keys fixed even if a property is renamed.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class DevVersionModel
    {
        [JsonProperty("Ai_Module_MatchState")]
        public int Ai_Module_MatchState { get; set; }
        [JsonProperty("Ai_Module_Ver")]
        public string Ai_Module_Ver { get; set; }
        [JsonProperty("DevIDNO")]
        public string DevIDNO { get; set; }
        [JsonProperty("PlateNO")]
        public string PlateNO { get; set; }

        [JsonProperty("DevSoftwareVersion")]
        public string DevSoftwareVersion { get; set; }
        [JsonProperty("HardwareVersion")]
        public string HardwareVersion { get; set; }
    }
}
