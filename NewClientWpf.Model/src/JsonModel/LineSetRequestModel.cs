using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Route setting request. InflectionPoints starts empty, but Properties is not initialised and
    /// stays null unless set.
    /// </summary>
    public class LineSetRequestModel : RequestBaseModel
    {
        public LineSetRequestModel()
        {
            InflectionPoints = new List<InflectionPoint>();
        }

        /// <summary>
        ///设备ID编号,多个通过(,)分割
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }
        /// <summary>
        /// 路线ID/标识
        /// </summary>
        [JsonProperty("routeId")]
        public int RouteId { get; set; }
        /// <summary>
        /// 路线开始时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime { get; set; }
        /// <summary>
        /// 路线结束时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        [JsonProperty("endTime")]
        public string EndTime { get; set; }
        /// <summary>
        /// 路段属性
        /// </summary>
        [JsonProperty("properties")]
        public LinePropertiesModel Properties { get; set; }

        [JsonProperty("inflectionPoints")]
        public List<InflectionPoint> InflectionPoints { get; set; }
    }

    /// <summary>
    /// Adds a route name to the base request.
    /// </summary>
    public class Jt2019LineSetRequestModel : LineSetRequestModel
    {
        /// <summary>
        ///设备线路名称
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Adds IndexId, which must not repeat within one route.
    /// </summary>
    public class TrackLineSetRequestModel : Jt2019LineSetRequestModel
    {
        /// <summary>
        ///索引索引，单个路线唯一，不重复
        /// </summary>
        [JsonProperty("indexId")]
        public uint IndexId { get; set; }
    }

    public class LinePropertiesModel
    {
        /// <summary>
        /// 时段限制  0：无  1：有
        /// </summary>
        [JsonProperty("useTimeSpan")]
        public int UseTimeSpan { get; set; }
        /// <summary>
        /// 限速  0：无  1：有
        /// </summary>
        [JsonProperty("useSpeedLimit")]
        public int UseSpeedLimit { get; set; }
        /// <summary>
        ///驶离路线  语音提示驾驶员，0：无   1：有
        /// </summary>
        [JsonProperty("warnToDriverWhenLeaving")]
        public int WarnToDriverWhenLeaving { get; set; }
        /// <summary>
        /// 进入路线  语音提示驾驶员，0：无   1：有
        /// </summary>
        [JsonProperty("warnToDriverWhenEntering")]
        public int WarnToDriverWhenEntering { get; set; }
        /// <summary>
        /// 驶离路线  报警给平台，0：无   1：有
        /// </summary>
        [JsonProperty("notifyToPlatformWhenLeaving")]
        public int NotifyToPlatformWhenLeaving { get; set; }
        /// <summary>
        /// 进入路线  报警给平台，0：无   1：有
        /// </summary>
        [JsonProperty("notifyToPlatformWhenEntering")]
        public int NotifyToPlatformWhenEntering { get; set; }
    }

    /// <summary>
    /// One turning point of a route. The limits below only matter when the matching flag in
    /// RoadProperties is 1.
    /// </summary>
    public class InflectionPoint
    {
        /// <summary>
        /// 拐点ID，区间标识
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }
        /// <summary>
        /// 路段ID
        /// </summary>
        [JsonProperty("roadID")]
        public int RoadId { get; set; }
        /// <summary>
        /// 拐点纬度
        /// </summary>
        [JsonProperty("lat")]
        public double Latitude { get; set; }
        /// <summary>
        /// 拐点经度
        /// </summary>
        [JsonProperty("lng")]
        public double Longitude { get; set; }
        /// <summary>
        /// 路段宽度 米
        /// </summary>
        [JsonProperty("roadWidth")]
        public int RoadWidth { get; set; }

        /// <summary>
        /// 驶入拐点的路段行驶过长阈值，单位为秒(s)，若路段行驶时间超过阈值，则进行预警
        /// </summary>
        [JsonProperty("maxDrivingTime")]
        public int MaxDrivingTime { get; set; }

        /// <summary>
        /// 驶入拐点的路段行驶不足阈值，单位为秒(s)，若路段行驶时间小于阈值，则进行预警
        /// </summary>
        [JsonProperty("minDrivingTime")]
        public int MinDrivingTime { get; set; }

        /// <summary>
        /// 拐点速度阈值，单位为千米每小时（km/h）
        /// </summary>
        [JsonProperty("maxSpeed")]
        public int MaxSpeed { get; set; }

        /// <summary>
        /// 拐点夜间速度阈值，单位为千米每小时（km/h）
        /// </summary>
        [JsonProperty("maxSpeedAtNight")]
        public int MaxSpeedAtNight { get; set; }

        /// <summary>
        /// 拐点速度超速持续时长，单位为秒(s)
        /// </summary>
        [JsonProperty("overSpeedDuration")]
        public int OverSpeedDuration { get; set; }
        /// <summary>
        /// 路段属性
        /// </summary>
        [JsonProperty("roadProperties")]
        public RoadPropertiesModel RoadProperties { get; set; }
    }

    public class RoadPropertiesModel
    {
        /// <summary>
        /// 行驶时间限制 0：无  1：有
        /// </summary>
        [JsonProperty("useDrivingTime")]
        public int UseDrivingTime { get; set; }
        /// <summary>
        /// 速度限制 0：无  1：有
        /// </summary>
        [JsonProperty("useSpeedLimit")]
        public int UseSpeedLimit { get; set; }
        /// <summary>
        /// 纬度区域 0：内  1：外
        /// </summary>
        [JsonProperty("latType")]
        public int LatType { get; set; }
        /// <summary>
        /// 经度区域 0：内  1：外
        /// </summary>
        [JsonProperty("LngType")]
        public int LngType { get; set; }

        /// <summary>
        /// 禁入区域  0：禁出区域  1：禁入区域
        /// </summary>
        [JsonProperty("areaFlag")]
        public int AreaFlag { get; set; }
    }
}
