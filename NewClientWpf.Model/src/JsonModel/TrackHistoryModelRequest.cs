/*
 * Request for one device's track history on a single day, passed as a yyyy-MM-dd string.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class TrackHistoryModelRequest : RequestBaseModel
    {
        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        [JsonProperty("date")]
        public string Date { get; set; }//时间格式： yyyy-MM-dd
    }
}
