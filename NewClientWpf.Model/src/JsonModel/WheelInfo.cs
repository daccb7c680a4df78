using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// One tyre sensor reading; Id and Flag are bytes, so values above 255 fail deserialisation.
    /// </summary>
    public class WheelInfo
    {
        /// <summary>
        /// 胎压传感器ID
        /// </summary>
        [JsonProperty("id")]
        public byte Id { get; set; }

        /// <summary>
        /// 标志值
        /// bit0  1欠压 0正常
        /// bit1 传感器欠压告警标志 1表示欠压
        /// bit2 传感器漏气/慢放气标志 1表示漏气/慢放气
        /// bit3 传感器信号状态标志 1表示信号差
        /// bit4 传感器漏气检测标志 1表示检测到漏气
        /// </summary>
        [JsonProperty("flag")]
        public byte Flag { get; set; }

        /// <summary>
        /// 温度值
        /// </summary>
        [JsonProperty("temperature")]
        public int Temperature { get; set; }
    }
}
