using Newtonsoft.Json;

namespace NetworkCommonLib
{
    /// <summary>
    /// Marker data exchanged with the map. NotAutoSelect is JsonIgnore, so it never crosses the
    /// wire and is always false on a deserialized instance. Radius is unsigned, so only zero or
    /// positive meter values fit. MarkerType and TabType are separate fields with separate JSON
    /// names; set both.
    /// </summary>
    public class MarkerJsonModel
    {
        /// <summary>
        ///     地图句柄
        /// </summary>
        [JsonProperty("MapHandle")]
        public int MapHandle { get; set; }

        /// <summary>
        ///     标注句柄
        /// </summary>
        [JsonProperty("MarkerHandle")]
        public int MarkerHandle { get; set; }

        /// <summary>
        ///     标注编号
        /// </summary>
        [JsonProperty("MarkerId")]
        public int MarkerId { get; set; }

        /// <summary>
        ///     标注名称
        /// </summary>
        [JsonProperty("MarkerName")]
        public string MarkerName { get; set; }

        /// <summary>
        ///     标注类型
        /// </summary>
        [JsonProperty("TabType")]
        public int TabType { get; set; }

        /// <summary>
        ///     标注类型描述
        /// </summary>
        [JsonProperty("TabTypeDesc")]
        public string TabTypeDesc { get; set; }

        /// <summary>
        ///     标注描述
        /// </summary>
        [JsonProperty("MarkerDesc")]
        public string MarkerDesc { get; set; }

        /// <summary>
        ///     经度
        /// </summary>
        [JsonProperty("Longitude")]
        public string Longitude { get; set; }

        /// <summary>
        ///     纬度
        /// </summary>
        [JsonProperty("Latitude")]
        public string Latitude { get; set; }

        /// <summary>
        ///     标注颜色
        /// </summary>
        [JsonProperty("MarkerColor")]
        public string MarkerColor { get; set; }

        /// <summary>
        ///     标注类型(前端使用)
        /// </summary>
        [JsonProperty("MarkerType")]
        public int MarkerType { get; set; }

        /// <summary>
        ///     标注器具状态（开关状态，发电机等）
        /// </summary>
        [JsonProperty("StatusDesc")]
        public string StatusDesc { get; set; }

        /// <summary>
        ///     地图圆形半径（单位：米）
        /// </summary>
        [JsonProperty("Radius")]
        public uint Radius { get; set; }

        /// <summary>
        ///     是否分享给其他用户（1表示分享，0表示不分享）
        /// </summary>
        [JsonProperty("AllowUserShared")]
        public bool AllowUserShared { get; set; }

        /// <summary>
        ///     是否从轨迹中来添加标注（true是，false不是）
        /// </summary>
        [JsonProperty("IsAddMapLineFromTrack")]
        public bool IsAddMapLineFromTrack { get; set; }

        /// <summary>
        ///     无需选中标注
        /// </summary>
        [JsonIgnore]
        public bool NotAutoSelect { get; set; }
    }
}
