using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Required.Always makes deserialization throw when "alarms" is missing; an empty array is
    /// still accepted.
    /// </summary>
    public class PlatformAlarmPushModel : AlarmBaseModel
    {

        /// <summary>
        /// A null or absent value here causes a JsonSerializationException, not an empty list.
        /// </summary>
        [JsonProperty("alarms", Required = Required.Always)]
        public List<PlatformAlarmModel> Alarms { get; set; }
    }

    /// <summary>
    /// JSON "param3" maps to MarkerType and "alarmInfo" to SubType, so property names do not follow
    /// the JSON keys.
    /// </summary>
    public class PlatformAlarmModel
    {
        /// <summary>
        /// 消息 64记录键
        /// </summary>
        [JsonProperty("guid")]
        public string AlarmGuid { get; set; }

        /// <summary>
        /// 报警类型 5时，80看SrcAlarmtype
        /// </summary>
        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        /// <summary>
        /// 原本报警类型,第1字节高4位保留，低4位为设备报警类型，第2字节为设备子类型
        /// </summary>
        [JsonProperty("srcAlarmType")]
        public int SrcAlarmType { get; set; }

        /// <summary>
        /// 消息15 静态消息类型
        /// </summary>
        [JsonProperty("param3")]
        public int MarkerType { get; set; }

        /// <summary>
        /// 消息39 静态消息类型 5消息 (1：平台报警 2：推送消息 3：视频推送 4：平台消息 5：平台消息（设备透传) 6：公交消息 7：围栏消息 8: 排队消息 9乘客上下车消息)
        /// </summary>
        [JsonProperty("alarmInfo")]
        public int SubType { get; set; }

        /// <summary>
        /// 参数1
        /// </summary>
        [JsonProperty("param0")]
        public int Param0 { get; set; }

        /// <summary>
        /// 参数2
        /// </summary>
        [JsonProperty("param1")]
        public int Param1 { get; set; }

        /// <summary>
        /// 参数3 -1时用alarmtype的子类型
        /// </summary>
        [JsonProperty("param2")]
        public int Param2 { get; set; }

        /// <summary>
        /// 描述信息
        /// </summary>
        [JsonProperty("desc")]
        public string Desc { get; set; }

        /// <summary>
        /// 消息64扩展内容
        /// </summary>
        [JsonProperty("reserve")]
        public string Reserve { get; set; }

        /// <summary>
        /// 载图片 图片
        /// </summary>
        [JsonProperty("imgFile")]
        public string ImgFile { get; set; }

        /// <summary>
        /// 相似度 90升级附带
        /// </summary>
        [JsonProperty("similarDegree")]
        public string similarDegree { get; set; }

        /// <summary>
        /// 相似度类型 90升级附带
        /// </summary>
        [JsonProperty("similarType")]
        public string similarType { get; set; }
    }
}
