/*
 * Alarm query request adding device ids, query date and a compression flag to RequestBaseModel.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class IvmsGetAlarmRequestModel : RequestBaseModel
    {
        /// <summary>
        /// A public field rather than a property, which Newtonsoft still writes under "devIdnos".
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds;
        [JsonProperty("date")]
        public string QueryTime { get; set; }
        [JsonProperty("isCompress")]
        public int IsCompress { get; set; }

    }
}
