/*
 * Json.NET target for a pushed command-event result. The JsonProperty attributes map the wire keys
 * cmdEvent, devIdno, dateTime, plateIdNo and plateColor onto differently named properties.
 * Renaming a property keeps the mapping, but changing an attribute string does not.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model
{
    public class PushCmdEventResultModel
    {
        /// <summary>
        /// 事件处理结果
        /// </summary>
        [JsonProperty(propertyName: "cmdEvent")]
        public string EventCmd { get; set; }

        /// <summary>
        /// 设备id
        /// </summary>
        [JsonProperty(propertyName: "devIdno")]
        public string DevId { get; set; }

        /// <summary>
        /// 上报时间
        /// </summary>
        [JsonProperty(propertyName: "dateTime")]
        public string ReportTime { get; set; }

        /// <summary>
        /// 车牌号码
        /// </summary>
        [JsonProperty(propertyName: "plateIdNo")]
        public string PlateIdNo { get; set; }

        /// <summary>
        /// 车牌颜色
        /// </summary>
        [JsonProperty(propertyName: "plateColor")]
        public int PlateColor { get; set; }
    }
}
