/*
 * Request body for changing an existing area: the constructor sets Cmd to modifyAreaLine, and the
 * other properties are written under the JSON keys named in their attributes.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    /// <summary>
    /// 修改区域
    /// </summary>
    public class EditAreaLineRequest : RequestBaseModel
    {
        /// <summary>
        /// Cmd is set here, so each new instance is already tagged with its command and a caller
        /// only fills in the index and area fields.
        /// </summary>
        public EditAreaLineRequest()
        {
            Cmd = "modifyAreaLine";
        }

        /// <summary>
        /// 要修改的区域索引，由searchAreaLine命令返回
        /// </summary>
        [JsonProperty("indexId")]
        public uint IndexId { get; set; }

        /// <summary>
        /// 区域名称，省直辖市自治区指定名称，其他类型localtion项没用，可不填
        /// </summary>
        [JsonProperty("areaName")]
        public string AreaName { get; set; }

        /// <summary>
        /// 轨迹线及参数，格式见表格-3-1
        /// </summary>
        [JsonProperty("areaDataBlock")]
        public string AreaDataBlock { get; set; }

        /// <summary>
        /// 用户自定义数据， 服务器会返回原样
        /// </summary>
        [JsonProperty("clientDiy")]
        public string AreaClientDiy { get; set; }
    }
}
