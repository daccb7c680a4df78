/*
 * Request body for a human-monitoring record, adding device id, record type, picture URL, handling
 * method and upload time to RequestBaseModel.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// UploadTime is sent as a preformatted string under "uploadDate", so the caller chooses the
    /// date format. HandleWay is likewise free text.
    /// </summary>
    public class HumanMonitorRecordRequest : RequestBaseModel
    {
        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevId { get; set; }
        /// <summary>
        /// 监控记录类型
        /// </summary>
        [JsonProperty("recordType")]
        public uint RecordType { get; set; }
        /// <summary>
        /// 图片文件路径
        /// </summary>
        [JsonProperty("picUrl")]
        public string PicUrl { get; set; }
        /// <summary>
        /// 处理方式（处分/批评）
        /// </summary>
        [JsonProperty("handleWay")]
        public string HandleWay { get; set; }
        /// <summary>
        /// 记录的上传时间
        /// </summary>
        [JsonProperty("uploadDate")]
        public string UploadTime { get; set; }
    }
}
