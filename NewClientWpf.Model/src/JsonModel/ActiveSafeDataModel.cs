using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    //ADAS主动安全报警
    public class ActiveSafeDataModel : CommonPeripheralDataModel
    {
        /// <summary>
        /// 设备唯一编号
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        /// <summary>
        /// 报警数据中心唯一识别ID
        /// </summary>
        [JsonProperty("ukey")]
        public string UniqueId { get; set; }

        /// <summary>
        /// 报警大分类，0机械类、1行为类、2关爱类,3 违规类
        /// </summary>
        [JsonProperty("mainType")]
        public int MainType { get; set; }

        /// <summary>
        /// 处理结果
        /// </summary>
        [JsonProperty("remindDriver")]
        public int RemindDriver { get; set; }

        /// <summary>
        /// 报警类型、点名提醒报警是3和43
        /// </summary>
        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        /// <summary>
        /// 报警子类型
        /// </summary>
        [JsonProperty("warningType")]
        public int WarningType { get; set; }

        /// <summary>
        /// 告警级别信息，0未知，1一级，2二级，3三级
        /// </summary>
        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        /// <summary>
        /// 速度，单位：公里每小时(km/h)
        /// </summary>
        [JsonProperty("vehicleSpeed")]
        public int Speed { get; set; }

        /// <summary>
        /// 海拔高度，单位为米（m）
        /// </summary>
        [JsonProperty("vehicleAltitude")]
        public int Altitude { get; set; }

        /// <summary>
        /// 纬度值，扩大了1000000倍
        /// </summary>
        [JsonProperty("lat")]
        public int Latitude { get; set; }

        /// <summary>
        /// 经度值，扩大了1000000倍
        /// </summary>
        [JsonProperty("lnt")]
        public int Longitude { get; set; }

        /// <summary>
        /// 报警时间，格式：YYYY-MM-DD hh:mm:ss
        /// </summary>
        [JsonProperty("dateTime")]
        public string AlarmTime { get; set; }

        /// <summary>
        /// 解除状态 0:解除报警 1:未解除报警 2:违章处置
        /// </summary>
        [JsonProperty("state")]
        public int State { get; set; }

        /// <summary>
        /// 附加额外信息，目前无
        /// </summary>
        [JsonProperty("extInfo")]
        public string ExtInfo { get; set; }

        /// <summary>
        /// 附件个数
        /// </summary>
        [JsonProperty("attachFileNum")]
        public uint AttachFileNum { get; set; }
    }
}
