/*
 * Carries a handling result on top of the RequestBaseModel fields: a process id string, an int
 * result code and free-text content.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class SetAlarmResultRequest : RequestBaseModel
    {
        /// <summary>
        /// ProcessIds is a single string even though its key names an array; nothing here splits or
        /// checks its contents.
        /// </summary>
        [JsonProperty("arrayProcessId")]
        public string ProcessIds { get; set; }
        [JsonProperty("result")]
        public int HandleStatus { get; set; }
        [JsonProperty("content")]
        public string HandleContent { get; set; }
    }
}
