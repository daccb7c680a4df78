/*
 * Pushed passenger event for one device and plate. The outer object names the event and the
 * vehicle, and the nested "data" object holds the begin time, end time, get-in value and get-down
 * value, all as strings.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class PassengerPushModel
    {
        [JsonProperty("event")]
        public string EventCmd { get; set; }

        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("plateIdNo")]
        public string PlateNo { get; set; }

        [JsonProperty("data")]
        public PassengerDataModel PassengerData { get; set; }
    }

    public class PassengerDataModel
    {
        [JsonProperty("begin")]
        public string BeginTime { get; set; }

        [JsonProperty("end")]
        public string EndTime { get; set; }

        [JsonProperty("getIn")]
        public string GetIn { get; set; }

        [JsonProperty("getDown")]
        public string GetDown { get; set; }
    }
}
