using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    /// <summary>
    /// Request that creates an area or route line; the constructor fixes the command to
    /// createAreaLine.
    /// </summary>
    public class AddAreaLineRequest : RequestBaseModel
    {
        public AddAreaLineRequest()
        {
            // Every request type sets its own command string here, so a new instance is always
            // tagged for the right operation.
            Cmd = "createAreaLine";
        }

        /// <summary>
        /// 区域id，区域地理数据库的id号，123表示北京市
        /// 如果areaType区域类型不是矩形，该项可以不填
        /// </summary>
        [JsonProperty("areaId")]
        public string AreaId { get; set; }

        /// <summary>
        /// 区域类型
        /// 可为空白 
        /// 可选值：矩形 
        /// 可选值：全国 
        /// 可选值：省 直辖市 
        /// 可选值：自治区  用areaName指定名称
        /// 可选值：地区市州 
        /// 可选值：县、区 用areaName指定名称市州名
        /// </summary>
        [JsonProperty("areaType")]
        public string AreaType { get; set; }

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
