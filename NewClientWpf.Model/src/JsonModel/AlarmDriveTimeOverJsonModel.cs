using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 疲劳超时驾驶报警
    /// </summary>
    public class AlarmDriveTimeOverJsonModel : AlarmConfirmJsonModel
    {
        /// <summary>
        /// Maps the JSON key "roadID"; the wire name differs in case from the property, so renaming
        /// the attribute breaks binding.
        /// </summary>
        [JsonProperty("roadID")]
        public int RoadId { get; set; }

        /// <summary>
        /// 时长
        /// </summary>
        [JsonProperty("duration")]
        public int Duration { get; set; }

        /// <summary>
        /// 是否超时  0正常 1 超时驾驶
        /// </summary>
        [JsonProperty("isOverTime")]
        public int IsOverTime { get; set; }
    }
}
