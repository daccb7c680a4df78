/*
 * One user-operation log entry: main and sub type codes, a device id, four free-form string
 * parameters, a source type and a remark.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class UserLogJsonModel
    {

        [JsonProperty("MainType")]
        public int MainType { get; set; }

        [JsonProperty("SubType")]
        public int SubType { get; set; }

        /// <summary>
        /// The JSON key is "DevIDNO" while the property is DevId; every other key matches its
        /// property name exactly.
        /// </summary>
        [JsonProperty("DevIDNO")]
        public string DevId { get; set; }

        [JsonProperty("Param1")]
        public string Param1 { get; set; }

        [JsonProperty("Param2")]
        public string Param2 { get; set; }

        [JsonProperty("Param3")]
        public string Param3 { get; set; }

        [JsonProperty("Param4")]
        public string Param4 { get; set; }

        [JsonProperty("SourceType")]
        public int SourceType { get; set; }

        [JsonProperty("Remark")]
        public string Remark { get; set; }
    }
}
