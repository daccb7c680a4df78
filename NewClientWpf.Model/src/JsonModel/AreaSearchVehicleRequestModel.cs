using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    //区域查询车辆
    public class AreaSearchVehicleRequestModel : RequestBaseModel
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
        /// 经度最小值
        /// </summary>
        [JsonProperty("minLon")]
        public double MinLon { get; set; }

        /// <summary>
        /// 经度最大值
        /// </summary>
        [JsonProperty("maxLon")]
        public double MaxLon { get; set; }

        /// <summary>
        /// 纬度最小值
        /// </summary>
        [JsonProperty("minLat")]
        public double MinLat { get; set; }

        /// <summary>
        /// 纬度最大值
        /// </summary>
        [JsonProperty("maxLat")]
        public double MaxLat { get; set; }
    }
}
