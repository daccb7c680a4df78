using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// ADAS alarm push ("peripheralAdasAlarm"); "data" carries the details.
    /// </summary>
    public class AdasAlarmPushModel
    {
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("data")]
        public AdasAlarmParams Adas { get; set; }
    }
}
