/*
 * Marker description exchanged as JSON with a map view. The serialized members carry the marker's
 * identity, type, text, colour and position. Members marked JsonIgnore (the map and marker
 * handles, zoom settings and the auto-select flag) stay on the client: they are never written out
 * and are not filled when reading.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class MarkerJsonModel
    {
        /// <summary>
        /// Not serialized, so a freshly deserialized marker has 0 here until the caller sets it.
        /// </summary>
        [JsonIgnore]
        public int MapHandle { get; set; }

        [JsonProperty("MapType")]
        public int MapType { get; set; }

        [JsonIgnore]
        public int MarkerHandle { get; set; }

        [JsonProperty("MarkerId")]
        public uint MarkerId { get; set; }

        [JsonProperty("MarkerName")]
        public string MarkerName { get; set; }

        [JsonProperty("TabType")]
        public int TabType { get; set; }

        [JsonProperty("TabTypeDesc")]
        public string TabTypeDesc { get; set; }

        [JsonProperty("MarkerDesc")]
        public string MarkerDesc { get; set; }

        /// <summary>
        /// Longitude and Latitude are strings, not numbers, so no numeric parsing or range check
        /// happens in this class.
        /// </summary>
        [JsonProperty("Longitude")]
        public string Longitude { get; set; }

        [JsonProperty("Latitude")]
        public string Latitude { get; set; }

        [JsonProperty("MarkerColor")]
        public string MarkerColor { get; set; }

        [JsonProperty("MarkerType")]
        public int MarkerType { get; set; }

        [JsonProperty("StatusDesc")]
        public string StatusDesc { get; set; }

        /// <summary>
        /// Unsigned, unlike the string radius in the fence query replies, so a negative value
        /// cannot be held.
        /// </summary>
        [JsonProperty("Radius")]
        public uint Radius { get; set; }

        [JsonProperty("AllowUserShared")]
        public bool AllowUserShared { get; set; }

        [JsonProperty("IsAddMapLineFromTrack")]
        public bool IsAddMapLineFromTrack { get; set; }

        /// <summary>
        /// 围栏不自动获取视野属性
        /// </summary>
        [JsonIgnore]
        public bool NotAutoSelect { get; set; }

        /// <summary>
        /// 缩放级别
        /// </summary>
        [JsonIgnore]
        public int ZoomLevel { get; set; }

        /// <summary>
        /// 缩放后地图类型
        /// </summary>
        [JsonIgnore]
        public int ZoomMapType { get; set; }

    }
}
