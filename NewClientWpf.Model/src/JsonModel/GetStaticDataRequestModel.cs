using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{

    //静态信息（车辆静态数据如距离、车速、时间等信息）
    //type: 数据类型（1:分时;2:实时;3:全部）

    public class GetStaticDataRequestModel : RequestBaseModel
    {
        /// <summary>
        /// 车辆设备ID组，以半角的分号分割，例如：pagingData.DevIdno.1;pagingData.DevIdno.2，查询多辆车时拼接
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 搜索类型
        /// </summary>
        [JsonProperty("type")]
        public int SearchType { get; set; }
    }
}
