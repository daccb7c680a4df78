/*
 * Carries one monitored object's identity, status text, alarm flag and position for JSON exchange.
 * Its keys match the property names except isAlarm, which keeps a lower-case first letter on the
 * wire.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 主动安全终端业务数据类型 BD_0xE003(发送车辆定位信息) 
    /// </summary>
    public class AlarmTrackData
    {
        /// <summary>
        /// 监控对象ID
        /// </summary>
        [JsonProperty("DevId")]
        public string DevId { get; set; }

        /// <summary>
        /// 监控对象ID Id
        /// </summary>
        [JsonProperty("Id")]
        public int Id { get; set; }

        /// <summary>
        /// 监控对象Name
        /// </summary>
        [JsonProperty("DevName")]
        public string DevName { get; set; }

        [JsonProperty("VehicleStatus")]
        public string VehicleStatus { get; set; }

        /// <summary>
        /// 是否处于报警状态
        /// </summary>
        [JsonProperty("isAlarm")]
        public bool IsAlarm { get; set; }

        /// <summary>
        /// Coordinates are kept as text, so parsing and range checks fall to whoever reads them.
        /// </summary>
        [JsonProperty("Longitude")]
        public string Longitude { get; set; }

        [JsonProperty("Latitude")]
        public string Latitude { get; set; }
    }
}
