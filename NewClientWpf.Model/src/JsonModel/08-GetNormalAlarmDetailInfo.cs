/*
 * Request and reply shapes for one normal alarm's detail: the request picks the alarm by unified
 * type, process id and time, and the reply wraps a status, a message and one item.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class GetNormalAlarmDetailInfo : RequestBaseModel
    {
        [JsonProperty("unifiedType")]
        public int UnifiedType { get; set; }

        [JsonProperty("processId")]
        public string ProcessId { get; set; }

        [JsonProperty("datetime")]
        public string Datetime { get; set; }
    }

    public class GetNormalAlarmDetailInfoResult
    {
        [JsonProperty("status")]
        public int status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("data")]
        public NormalAlarmDetailItem data { get; set; }
    }

    public class NormalAlarmDetailItem
    {
        /// <summary>
        /// Parsed as an unsigned number, unlike the string the request sends, so a negative or
        /// non-numeric value in the reply fails deserialization.
        /// </summary>
        [JsonProperty("processId")]
        public uint ProcessId { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
