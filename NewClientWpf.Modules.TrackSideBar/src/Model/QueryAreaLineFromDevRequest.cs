/*
 * Request body whose constructor sets Cmd to searchAreaLineDev; IndexIds holds one or more index
 * ids as a comma-separated string.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    public class QueryAreaLineFromDevRequest : RequestBaseModel
    {
        public QueryAreaLineFromDevRequest()
        {
            Cmd = "searchAreaLineDev";
        }

        /// <summary>
        /// 轨迹线对象索引号，从searchAreaLine命令返回，可并行指定多个 ,分隔
        /// </summary>
        [JsonProperty("indexIds")]
        public string IndexIds { get; set; }
    }
}
