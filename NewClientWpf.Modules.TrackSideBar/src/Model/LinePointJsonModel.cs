using Newtonsoft.Json;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    /// <summary>
    /// 轨迹线坐标点模型
    /// </summary>
    public class LinePointJsonModel
    {
        /// <summary>
        /// 纬度
        /// </summary>
        [JsonProperty("lat")]
        public string Latitude { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty("lng")]
        public string Longitude { get; set; }
    }
}
