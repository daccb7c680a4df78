using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Single-vehicle form of the area query: JSON key is "devIdno" (singular), so only one device
    /// ID should be sent even though the copied summary mentions joining several.
    /// </summary>
    public class AreaSearchSingleVehicleRequestModel : RequestBaseModel
    {
        /// <summary>
        /// 车辆设备ID组，以半角的分号分割，例如：pagingData.DevIdno.1;pagingData.DevIdno.2，查询多辆车时拼接
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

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
        /// 0:区域内为查询条件;1:区域外为查询条件
        /// </summary>
        [JsonProperty("bAreaLimit")]
        public int AreaLimit { get; set; }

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

        /// <summary>
        /// 压缩间隔时间时间，压缩历史数据的时间阈值，目前可以选择 1 秒
        /// </summary>
        [JsonProperty("timeIntervalFilter")]
        public int TimeInterval { get; set; }

        /// <summary>
        /// 是否压缩，是压缩传1
        /// </summary>
        [JsonProperty("isCompress")]
        public int IsCompress { get; set; }
    }
}
