/*
 * Request body for deleting areas: the constructor fixes Cmd to delAreaLine, and IndexIds carries
 * the ids under the JSON key indexIds.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    /// <summary>
    /// 删除区域请求模型 cmd=delAreaLine
    /// </summary>
    public class DeleteAreaRequest : RequestBaseModel
    {
        public DeleteAreaRequest()
        {
            Cmd = "delAreaLine";
        }

        /// <summary>
        /// 要删除的区域索引id
        /// </summary>
        [JsonProperty("indexIds")]
        public string IndexIds { get; set; }
    }
}
