/*
 * Request body whose constructor sets Cmd to searchAreaLine and whose AreaName is sent under the
 * JSON key areaName.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    public class QueryAreaLineRequest : RequestBaseModel
    {
        public QueryAreaLineRequest()
        {
            Cmd = "searchAreaLine";
        }

        /// <summary>
        /// 查询区域
        /// </summary>
        [JsonProperty("areaName")]
        public string AreaName { get; set; }
    }
}
