using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    //区域查询获取车辆与时间段的请求文件定义
    public class AreaSearchRequestModel : RequestBaseModel
    {
        /// <summary>
        /// 车辆设备ID组，以半角的分号分割，例如：pagingData.DevIdno.1;pagingData.DevIdno.2，查询多辆车时拼接
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 查询开始时间，格式为"yyyy-MM-dd hh:mm:ss"
        /// </summary>
        [JsonProperty("startDate")]
        public string StartTime { get; set; }

        /// <summary>
        /// 查询结束时间
        /// </summary>
        [JsonProperty("endDate")]
        public string EndTime { get; set; }

        /// <summary>
        /// 区域的最小的经度
        /// </summary>
        [JsonProperty("startLng")]
        public double StartLon { get; set; }

        /// <summary>
        /// 区域的最大的经度
        /// </summary>
        [JsonProperty("endLng")]
        public double EndLon { get; set; }

        /// <summary>
        /// 区域的纬度最小值
        /// </summary>
        [JsonProperty("startLat")]
        public double StartLat { get; set; }

        /// <summary>
        /// 区域的纬度的最大值
        /// </summary>
        [JsonProperty("endLat")]
        public double EndLat { get; set; }
    }
}
