using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    //黑名单匹配报警
    public class BlackListMatchingDataModel : CommonPeripheralDataModel
    {
        /// <summary>
        /// 告警级别信息,0:未知;1:一级;2:二级;3:三级
        /// </summary>
        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        /// <summary>
        /// 报警解除类型，0：不解除，1：司机认证解除
        /// </summary>
        [JsonProperty("alarmState")]
        public uint AlarmState { get; set; }

        /// <summary>
        /// 报警类型 见附录：报警类型枚举
        /// </summary>
        [JsonProperty("alarmType")]
        public string AlarmType { get; set; }

        /// <summary>
        /// 附加附件个数
        /// </summary>
        [JsonProperty("attachmentCount")]
        public int AttachmentCount { get; set; }

        /// <summary>
        /// 报警发生时间，例："15:30:11"
        /// </summary>
        [JsonProperty("dateTime")]
        public string DateTime { get; set; }

        /// <summary>
        /// 设备唯一编号
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// 附加额外信息
        /// </summary>
        [JsonProperty("extInfo")]
        public string ExtInfo { get; set; }

        /// <summary>
        /// 扩大 1000000 倍后的纬度
        /// </summary>
        [JsonProperty("lat")]
        public int Latitude { get; set; }

        /// <summary>
        /// 扩大 1000000 倍之后的经度
        /// </summary>
        [JsonProperty("lnt")]
        public int Longitude { get; set; }

        /// <summary>
        /// 对司机的处理，可能为空，例如："停车检查"
        /// </summary>
        [JsonProperty("handleWay")]
        public string HandleWay { get; set; }

        /// <summary>
        /// 大报警类型。0机械类、1行为类、2关爱类,3 违规类
        /// </summary>
        [JsonProperty("mainType")]
        public int MainType { get; set; }

        /// <summary>
        /// 解除状态。0解除、1未解除、2违章处置
        /// </summary>
        [JsonProperty("result")]
        public int Result { get; set; }

        /// <summary>
        /// 报警发生时的唯一 ID
        /// </summary>
        [JsonProperty("ukey")]
        public string Ukey { get; set; }

        /// <summary>
        /// 报警处理结果，可能为空
        /// </summary>
        [JsonProperty("remindDriver")]
        public string RemindDriver { get; set; }

        /// <summary>
        /// 报警发生时车速（扩大10倍）
        /// </summary>
        [JsonProperty("vehicleSpeed")]
        public int VehicleSpeed { get; set; }

        /// <summary>
        /// 报警发生时的海拔高度，单位为米（m）
        /// </summary>
        [JsonProperty("vehicleAltitude")]
        public int vehicleAltitude { get; set; }

        /// <summary>
        /// 报警状态(历史报警查询时用): 0-处理中 1-已处理 2-违章处置 3-无需处理 4-处理超时 5-过期处理
        /// </summary>
        [JsonProperty("state")]
        public int state { get; set; }
    }
}
