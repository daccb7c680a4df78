using Newtonsoft.Json;

namespace MIVOMEX.DevUpgrade.Model
{
    /// <summary>
    /// One device of the hardware information reply (a JSON array of these).
    /// </summary>
    public class DevAiVersionInfoJsonModel
    {
        [JsonProperty("Ai_Module_MatchState")] public int MatchState { get; set; }
        [JsonProperty("Ai_Module_Ver")] public string AiModuleVersion { get; set; }
        [JsonProperty("DevIDNO")] public string DevId { get; set; }
        [JsonProperty("PlateNO")] public string PlateNo { get; set; }
        [JsonProperty("HardwareVersion")] public string HardwareVersion { get; set; }
        [JsonProperty("DevSoftwareVersion")] public string DevSoftwareVersion { get; set; }
        [JsonProperty("RomVersion")] public string RomVersion { get; set; }
        [JsonProperty("AndroidAPKVer")] public string AndroidAPKVer { get; set; }
        [JsonProperty("ChipFirmwareVersion")] public string ChipFirmwareVersion { get; set; }
    }
}
