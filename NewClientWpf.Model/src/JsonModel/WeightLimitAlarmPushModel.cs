/*
 * Shape of a pushed weight-limit alarm: event, device and plate fields, plus data adding extInfo
 * to shared peripheral alarm parameters.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class WeightLimitAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd { get; set; }

        /// <summary>
        /// The C# names here differ from their JSON keys.
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }

        [JsonProperty("data")]
        public WeightLimitAlarmParams WeightLimit { get; set; }
    }

    public class WeightLimitAlarmParams : PeripheralAlarmParamBase
    {
        [JsonProperty("extInfo")]
        public string ExtInfo { get; set; }
    }
}
