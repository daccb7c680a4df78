using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;
namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 1.5.2获取 OBD 历史驾驶数据
    /// </summary>
    public class QueryObdHistoryRequest:RequestBaseModel
    {
        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        /// <summary>
        /// 开始时间 
        /// </summary>
        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        /// <summary>
        /// 是否压缩返回  0不压缩，2压缩（ base64编码、gzip压缩）默认不压缩
        /// </summary>
        [JsonProperty("isCompress")]
        public int IsCompress { get; set; }
    }
}
