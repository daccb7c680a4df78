using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// ADAS alarm push ("peripheralAdasAlarm"); "data" carries the details.
    /// </summary>
    public class AdasAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd { get; set; }

        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }

        [JsonProperty("data")]
        public AdasAlarmParams Adas { get; set; }
    }
}
