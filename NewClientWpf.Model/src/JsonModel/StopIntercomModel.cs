/*
 * JSON request that stops the intercom session of one group, chosen by its numeric ID.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class StopIntercomModel : TalkBackRequestBaseModel
    {
        /// <summary>
        /// 对讲组ID。
        /// </summary>
        [JsonProperty("groupid")]
        public int Groupid { get; set; }
    }
}
