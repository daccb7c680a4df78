/*
 * Carries one cumulative-driving record as Newtonsoft.Json reads or writes it. Each JsonProperty
 * fixes the wire key, so the mixed casing of the C# names has no effect on the JSON. Times stay as
 * strings and are not parsed here.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class CumulativeDriveModel
    {

        [JsonProperty("continuousTime")]
        public int ContinuousTime { get; set; }

        [JsonProperty("dateTime")]
        public string dateTime { get; set; }

        [JsonProperty("dayTotalTime")]
        public int dayTotalTime { get; set; }

        [JsonProperty("devIdno")]
        public string devIdno { get; set; }

        [JsonProperty("endTime")]
        public string endTime { get; set; }

        /// <summary>
        /// Named Event because event is a reserved C# keyword; the attribute keeps the wire key
        /// lowercase.
        /// </summary>
        [JsonProperty("event")]
        public string Event { get; set; }

        [JsonProperty("plateColor")]
        public int plateColor { get; set; }

        [JsonProperty("plateIdNo")]
        public string plateIdNo { get; set; }

        [JsonProperty("startTime")]
        public string startTime { get; set; }

        [JsonProperty("thirdDriverId")]
        public string thirdDriverId { get; set; }

        [JsonProperty("thirdTimeId")]
        public string thirdTimeId { get; set; }


        [JsonProperty("driverName")]
        public string DriverName { get; set; }
    }
}
