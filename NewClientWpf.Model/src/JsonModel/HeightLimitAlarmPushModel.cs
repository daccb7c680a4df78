/*
 * Maps a height-limit alarm push whose "data" object becomes HeightLimitAlarmParams. That class
 * adds only the "extInfo" string to the fields it inherits from PeripheralAlarmParamBase.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class HeightLimitAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd     { get; set; }
        [JsonProperty("devIdno")]
        public string DevId        { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo    { get; set; }
        [JsonProperty("data")]
        public HeightLimitAlarmParams HeightLimit   { get; set; }
    }

    public class HeightLimitAlarmParams : PeripheralAlarmParamBase
    {
        [JsonProperty("extInfo")]
        public string ExtInfo { get; set; }
    }
}
