using Newtonsoft.Json;

namespace NetworkCommonLib
{
    /// <summary>
    /// Area and marker data sent to the map. The JSON names differ from the C# names, so rename
    /// only the C# side; changing a JsonProperty name breaks the other end. lpParam starts as an
    /// empty string, so it serializes as "" rather than null when unset.
    /// </summary>
    public class MapRectangleModel
    {
        /// <summary>
        /// 纬度最大值
        /// </summary>
        [JsonProperty("WeiduMax")]
        public double weidumax { get; set; }

        /// <summary>
        /// 纬度最小值
        /// </summary>
        [JsonProperty("WeiduMin")]
        public double weidumin { get; set; }

        /// <summary>
        /// 经度最小值
        /// </summary>
        [JsonProperty("JingduMin")]
        public double jindumin { get; set; }

        /// <summary>
        /// 经度最大值
        /// </summary>
        [JsonProperty("JingduMax")]
        public double jindumax { get; set; }

        /// <summary>
        ///  标记类型
        /// </summary>
        [JsonProperty("MarkerType")]
        public int nMarkerType { get; set; }

        /// <summary>
        /// 标记颜色
        /// </summary>
        [JsonProperty("Color")]
        public string szColor { get; set; }

        /// <summary>
        /// 地图句柄
        /// </summary>
        [JsonProperty("MapHandle")]
        public int lHandle { get; set; }

        /// <summary>
        /// 标记地址
        /// </summary>
        [JsonProperty("LpMarker")]
        public int lpMarker { get; set; }

        /// <summary>
        /// 标记名称地址
        /// </summary>
        [JsonProperty("LpName")]
        public string lpszName { get; set; }

        /// <summary>
        /// 标记类型
        /// </summary>
        [JsonProperty("TabType")]
        public string nTabType { get; set; }

        /// <summary>
        /// 设备状态地址
        /// </summary>
        [JsonProperty("LpStatus")]
        public string lpszStatus { get; set; }

        /// <summary>
        /// 设备状态
        /// </summary>
        [JsonProperty("Describe")]
        public string describe { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty("Jingdu")]
        public string jindu { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        [JsonProperty("Weidu")]
        public string weidu { get; set; }

        /// <summary>
        /// 标记参数
        /// </summary>
        [JsonProperty("LpParam")]
        public string lpParam { get; set; } = "";

        /// <summary>
        /// Public field with no JsonProperty: Json.NET still writes and reads it, under the name
        /// nid.
        /// </summary>
        public int nid;
    }
}
