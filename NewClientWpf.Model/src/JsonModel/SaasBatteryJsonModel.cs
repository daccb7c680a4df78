using Newtonsoft.Json;


namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Battery state as sent by the server; the JSON keys are capitalised, unlike the other models,
    /// and must stay that way to match.
    /// </summary>
    public class SaasBatteryJsonModel
    {
        /// <summary>
        /// 电池类型：1聚合物 2液态 3为磷酸铁 4为其它
        /// </summary>
        [JsonProperty("BatteryType")]
        public int BatteryType { get; set; } = 0;

        /// <summary>
        /// 电池电量
        /// </summary>
        [JsonProperty("Electricity")]
        public int Electricity { get; set; } = 0;

        /// <summary>
        /// 温度
        /// </summary>
        [JsonProperty("BatteryTemp")]
        public double BatteryTemp { get; set; } = 0;

        /// <summary>
        /// 电池电压
        /// </summary>
        [JsonProperty("Voltage")]
        public double Voltage { get; set; } = 0;

        /// <summary>
        /// 充电周期次数
        /// </summary>
        [JsonProperty("ChargingCycles")]
        public int ChargingCycles { get; set; } = 0;

        /// <summary>
        /// 状态
        /// 0=正常
        /// 1=不够一节电池
        /// 2=充电
        /// 3=异常
        /// </summary>
        [JsonProperty("BatteryStatus")]
        public int BatteryStatus { get; set; } = 0;

        /// <summary>
        /// 可存储电量
        /// </summary>
        [JsonProperty("BatteryCapacity")]
        public int BatteryCapacity { get; set; } = 0;
    }
}
