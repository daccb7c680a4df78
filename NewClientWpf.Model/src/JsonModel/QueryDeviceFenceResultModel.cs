/*
 * Deserialization targets for a device's fence query replies, one shape per geometry: circle,
 * rectangle, polygon and line. Each reply carries a status, a message, a device ID and a "data"
 * wrapper. The wrapper holds a marker type, a fence count and a "fenceData" list, and each list
 * item pairs a Data_Properties switch set with an ID, its geometry, a time window, speed limits
 * and a name. Constructors pre-create the wrapper, the lists and most nested property objects, so
 * a reply that lacks those members still reads as empty, non-null objects. With default serializer
 * settings, an explicit JSON null still overwrites them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 返回圆形围栏
    /// </summary>
    public class QueryDeviceFenceResultModel_Circle
    {
        /// <summary>
        /// 0成功，-1设备未激活，-2服务器配置没完成
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        /// <summary>
        /// Message, like Status, is stored as received; this class does not interpret either one.
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// 原始远程查询命令
        /// </summary>
        [JsonProperty("orginalCmd")]
        public string OrginalCmd { get; set; }

        /// <summary>
        /// The "data" key maps onto the wrapper created in the constructor, and Newtonsoft's
        /// default creation handling fills that object in place. For example,
        /// {"status":0,"data":{"fenceCount":1,"fenceData":[{"id":3,"centerLat":"1.5","radius":"100"}]}}
        /// leaves data.fenceData holding one item with Id 3, CenterLat "1.5" and Radius "100".
        /// </summary>
        [JsonProperty("data")]
        public QueryDeviceFenceResultDate_Circle data { get; set; }

        /// <summary>
        /// Because data is pre-created, code can read a reply that has a nonzero Status and no
        /// "data" member through data.fenceData, which is then an empty list.
        /// </summary>
        public QueryDeviceFenceResultModel_Circle()
        {
            data = new QueryDeviceFenceResultDate_Circle();
        }
    }

    /// <summary>
    /// 返回矩形围栏
    /// </summary>
    public class QueryDeviceFenceResultModel_Rec
    {
        /// <summary>
        /// Unlike the circle and line replies, this class has no "orginalCmd" member, so that key
        /// is skipped when reading under default settings.
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// 围栏数据标红
        /// </summary>
        [JsonProperty("markerType")]
        public int MarkerType { get; set; }

        /// <summary>
        /// The rectangle wrapper pre-creates its fenceData list, so iterating data.fenceData needs
        /// no null check unless the JSON sent "fenceData": null.
        /// </summary>
        [JsonProperty("data")]
        public QueryDeviceFenceResultDate_Rec data { get; set; }

        /// <summary>
        /// Pre-creates data, whose own constructor creates its list, so both levels are non-null
        /// right after construction.
        /// </summary>
        public QueryDeviceFenceResultModel_Rec()
        {
            data = new QueryDeviceFenceResultDate_Rec();
        }
    }

    /// <summary>
    /// 返回多边围栏
    /// </summary>
    public class QueryDeviceFenceResultModel_Polygon
    {
        /// <summary>
        /// 0成功，-1设备未激活，-2服务器配置没完成
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// This top-level markerType is separate from the one inside data. Nothing here keeps the
        /// two in step, and the same holds for the rectangle reply.
        /// </summary>
        [JsonProperty("markerType")]
        public int MarkerType { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("data")]
        public QueryDeviceFenceResultDate_Polygon data { get; set; }

        /// <summary>
        /// Same pre-creation as the other replies, so data.fenceData is an empty polygon list until
        /// the deserializer adds items.
        /// </summary>
        public QueryDeviceFenceResultModel_Polygon()
        {
            data = new QueryDeviceFenceResultDate_Polygon();
        }
    }

    /// <summary>
    /// 返回线段围栏
    /// </summary>
    public class QueryDeviceFenceResultModel_Line
    {
        /// <summary>
        /// 0成功，-1设备未激活，-2服务器配置没完成
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty("devIdno")]
        public string DevIdno { get; set; }

        /// <summary>
        /// 原始远程查询命令
        /// </summary>
        [JsonProperty("orginalCmd")]
        public string orginalCmd { get; set; }

        /// <summary>
        /// Same "data" pattern as the other replies. The original command property is spelled
        /// OrginalCmd on the circle reply and orginalCmd here, but both bind the "orginalCmd" key.
        /// </summary>
        [JsonProperty("data")]
        public QueryDeviceFenceResultDate_Line data { get; set; }

        /// <summary>
        /// Pre-creates the line wrapper, which in turn creates its empty fenceData list.
        /// </summary>
        public QueryDeviceFenceResultModel_Line()
        {
            data = new QueryDeviceFenceResultDate_Line();
        }
    }

    /// <summary>
    /// Wrapper for line fence data. MarkerType is a byte, so a JSON value outside 0 to 255 cannot
    /// be stored.
    /// </summary>
    public class QueryDeviceFenceResultDate_Line
    {
        /// <summary>
        /// 0固定围栏，1是动态围栏
        /// </summary>
        [JsonProperty("markerType")]
        public byte MarkerType { get; set; }

        /// <summary>
        /// 围栏数量5个，
        /// </summary>
        [JsonProperty("fenceCount")]
        public int FenceCount { get; set; }

        /// <summary>
        /// 围栏数据
        /// </summary>
		[JsonProperty("fenceData")]
        public List<ResultFenceData_Line> fenceData { get; set; }

        public QueryDeviceFenceResultDate_Line()
        {
            // Starts empty so that deserialized line fences are appended to an existing list.
            fenceData = new List<ResultFenceData_Line>();
        }
    }

    /// <summary>
    /// One line fence. Its geometry is the ordered "inflectionPoints" list, a different key from
    /// the polygon's "points".
    /// </summary>
    public class ResultFenceData_Line
    {
        /// <summary>
        /// A public field rather than a property; Newtonsoft still binds it because of the
        /// JsonProperty attribute.
        /// </summary>
        [JsonProperty("properties")]
        public Data_Properties propertiesData;

        /// <summary>
        /// 围栏ID
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 拐点1
        /// </summary>
        [JsonProperty("inflectionPoints")]
        public List<Line_Point> InflectionPoints { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [JsonProperty("endTime")]
        public string endTime { get; set; }

        /// <summary>
        /// //最大速度
        /// </summary>
        [JsonProperty("maxSpeed")]
        public int maxSpeed { get; set; }

        /// <summary>
        /// 超速持续时间
        /// </summary>
        [JsonProperty("overSpeedDuration")]
        public int overSpeedDuration { get; set; }

        /// <summary>
        /// 夜间最大速度
        /// </summary>
        [JsonProperty("maxSpeedAtNight")]
        public int maxSpeedAtNight { get; set; }

        /// <summary>
        /// 围栏名
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Only InflectionPoints is pre-created. Unlike the circle, rectangle and polygon items,
        /// propertiesData stays null when the JSON has no "properties" object, so readers need to
        /// check it.
        /// </summary>
        public ResultFenceData_Line()
        {
            InflectionPoints = new List<Line_Point>();
        }

    }

    /// <summary>
    /// The segment limits on each point are separate fields from the fence-level maxSpeed and
    /// overSpeedDuration on ResultFenceData_Line, and nothing in this class relates the two. The
    /// keys "Lat" and "Lng" are capitalised, unlike most keys in this file.
    /// </summary>
    public class Line_Point
    {
        /// <summary>
        /// 拐点ID
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// 道路ID
        /// </summary>
        [JsonProperty("roadID")]
        public long roadID { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        [JsonProperty("Lat")]
        public double Lat { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty("Lng")]
        public double Lng { get; set; }

        /// <summary>
        /// 以米为单位偏离路线的距离阈值，超过此阈值即认为偏离路线
        /// </summary>
        [JsonProperty("roadWidth")]
        public int roadWidth { get; set; }

        /// <summary>
        /// 到这一段路程允许行驶的最大时间，超过此阈值即认为驾驶员疲劳驾驶限制
        /// </summary>
        [JsonProperty("maxDrivingTime")]
        public int maxDrivingTime { get; set; }

        /// <summary>
        /// 在这一段路程中允许行驶的最小时间，如果行驶时间少于这个值即为超速  
        /// </summary>
        [JsonProperty("minDrivingTime")]
        public int minDrivingTime { get; set; }

        /// <summary>
        /// 这一段路程中的最大速度  
        /// </summary>
        [JsonProperty("maxSpeed")]
        public int maxSpeed { get; set; }

        /// <summary>
        /// 超速持续时间，如果持续超速超过这个值，即报警这一路段的超速报警  
        /// </summary>
        [JsonProperty("overSpeedDuration")]
        public int overSpeedDuration { get; set; }

        /// <summary>
        /// 夜间这一段路程中的最大速度
        /// </summary>
        [JsonProperty("maxSpeedAtNight")]
        public int maxSpeedAtNight { get; set; }

        /// <summary>
        /// 道路特性，需要针对具体设备给出具体描述  
        /// </summary>
        [JsonProperty("roadProperties")]
        public Line_Point_RoadProperties RoadProperties { get; set; }
        /// <summary>
        /// Pre-creates RoadProperties so its flags read as 0 when a point arrives without
        /// "roadProperties".
        /// </summary>
        public Line_Point()
        {
            RoadProperties = new Line_Point_RoadProperties();
        }
    }

    /// <summary>
    /// Its longitude-hemisphere key is "lngType", while Data_Properties uses "lntType" for its
    /// matching flag, so the two classes do not share that key.
    /// </summary>
    public class Line_Point_RoadProperties
    {
        /// <summary>
        /// 是否启用时间属性
        /// </summary>
        [JsonProperty("useDrivingTime")]
        public int useDrivingTime { get; set; }

        /// <summary>
        /// 是否启用速度规则
        /// </summary>
        [JsonProperty("useSpeedLimit")]
        public int useSpeedLimit { get; set; }

        /// <summary>
        /// 纬度类型（1北纬/0南纬）
        /// </summary>
        [JsonProperty("latType")]
        public int latType { get; set; }

        /// <summary>
        /// 经度类型（1东经/0西经）
        /// </summary>
        [JsonProperty("lngType")]
        public int lngType { get; set; }
    }

    /// <summary>
    /// Polygon wrapper with the same markerType, fenceCount and fenceData layout as the other
    /// wrappers; only the fenceData item type differs.
    /// </summary>
    public class QueryDeviceFenceResultDate_Polygon
    {
        /// <summary>
        /// 0固定围栏，1是动态围栏，目前都是0
        /// </summary>
        [JsonProperty("markerType")]
        public byte MarkerType { get; set; }

        /// <summary>
        /// 围栏数量5个，目前都是0
        /// </summary>
        [JsonProperty("fenceCount")]
        public int FenceCount { get; set; }

        /// <summary>
        /// 围栏数据
        /// </summary>
		[JsonProperty("fenceData")]
        public List<ResultFenceData_Polygon> fenceData { get; set; }

        public QueryDeviceFenceResultDate_Polygon()
        {
            fenceData = new List<ResultFenceData_Polygon>();
        }
    }

    /// <summary>
    /// Polygon vertices are numeric Lat/Lng pairs, whereas circle and rectangle fences carry their
    /// coordinates as strings.
    /// </summary>
    public class ResultFenceData_Polygon
    {
        [JsonProperty("properties")]
        public Data_Properties propertiesData;

        /// <summary>
        /// 围栏ID
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 拐点1
        /// </summary>
        [JsonProperty("points")]
        public List<Polygon_Points> points { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        [JsonProperty("endTime")]
        public string endTime { get; set; }
        /// <summary>
        /// //最大速度
        /// </summary>
        [JsonProperty("maxSpeed")]
        public int maxSpeed { get; set; }
        /// <summary>
        /// 超速持续时间
        /// </summary>
        [JsonProperty("overSpeedDuration")]
        public int overSpeedDuration { get; set; }
        /// <summary>
        /// 夜间最大速度
        /// </summary>
        [JsonProperty("maxSpeedAtNight")]
        public int maxSpeedAtNight { get; set; }
        /// <summary>
        /// 围栏名
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Both nested members start non-null, so a polygon item with no "points" key reads as zero
        /// vertices rather than null.
        /// </summary>
        public ResultFenceData_Polygon()
        {
            propertiesData = new Data_Properties();
            points = new List<Polygon_Points>();
        }
    }

    /// <summary>
    /// Holds only the two coordinates; the hemisphere flags LatType and LntType sit on the
    /// enclosing item's propertiesData.
    /// </summary>
    public class Polygon_Points
    {
        /// <summary>
        /// 纬度
        /// </summary>
        [JsonProperty("Lat")]
        public double Lat { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty("Lng")]
        public double Lng { get; set; }
    }

    /// <summary>
    /// Rectangle wrapper; the constructor creates an empty fenceData list, as the other wrappers
    /// do.
    /// </summary>
    public class QueryDeviceFenceResultDate_Rec
    {
        /// <summary>
        /// 0固定围栏，1是动态围栏
        /// </summary>
        [JsonProperty("markerType")]
        public byte MarkerType { get; set; }

        /// <summary>
        /// 围栏数量5个，
        /// </summary>
        [JsonProperty("fenceCount")]
        public int FenceCount { get; set; }

        /// <summary>
        /// 围栏数据
        /// </summary>
		[JsonProperty("fenceData")]
        public List<ResultFenceData_Rec> fenceData { get; set; }

        public QueryDeviceFenceResultDate_Rec()
        {
            fenceData = new List<ResultFenceData_Rec>();
        }
    }

    /// <summary>
    /// Rectangle fence given by two corners as strings. Nothing here checks that the strings parse
    /// or that the corners are ordered. The "rightbottomlat" key is all lower case, unlike its
    /// neighbours: reading matches it case-insensitively, but writing emits exactly that spelling.
    /// </summary>
    public class ResultFenceData_Rec
    {
        [JsonProperty("properties")]
        public Data_Properties propertiesData;

        /// <summary>
        /// 围栏ID
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 左上角纬度
        /// </summary>
        [JsonProperty("leftTopLat")]
        public string LeftTopLat { get; set; }

        /// <summary>
        /// 左上角经度
        /// </summary>
        [JsonProperty("leftTopLng")]
        public string LeftTopLng { get; set; }

        /// <summary>
        /// 右下角纬度
        /// </summary>
        [JsonProperty("rightbottomlat")]
        public string Rightbottomlat { get; set; }

        /// <summary>
        /// 右下角经度
        /// </summary>
        [JsonProperty("rightBottomLng")]
        public string RightBottomLng { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [JsonProperty("endTime")]
        public string endTime { get; set; }

        /// <summary>
        /// //最大速度
        /// </summary>
        [JsonProperty("maxSpeed")]
        public int maxSpeed { get; set; }

        /// <summary>
        /// 超速持续时间
        /// </summary>
        [JsonProperty("overSpeedDuration")]
        public int overSpeedDuration { get; set; }
        /// <summary>
        /// 夜间最大速度
        /// </summary>
        [JsonProperty("maxSpeedAtNight")]
        public int maxSpeedAtNight { get; set; }

        /// <summary>
        /// 围栏名
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Only propertiesData is pre-created, because the rectangle's geometry is four scalar
        /// fields with no list.
        /// </summary>
        public ResultFenceData_Rec()
        {
            propertiesData = new Data_Properties();
        }
    }


    /// <summary>
    /// This wrapper is used both in replies and, through QueryDeviceFenceModel.FenceData, in the
    /// request body, so changing its keys changes both.
    /// </summary>
    public class QueryDeviceFenceResultDate_Circle
    {
        /// <summary>
        /// 0固定围栏，1是动态围栏
        /// </summary>
        [JsonProperty("markerType")]
        public byte MarkerType { get; set; }

        /// <summary>
        /// 围栏数量5个，
        /// </summary>
        [JsonProperty("fenceCount")]
        public int FenceCount { get; set; }

        /// <summary>
        /// 围栏数据
        /// </summary>
		[JsonProperty("fenceData")]
        public List<ResultFenceData_Circle> fenceData { get; set; }

        /// <summary>
        /// Starts with an empty list so request code can add circle fences and replies can append
        /// into it.
        /// </summary>
        public QueryDeviceFenceResultDate_Circle()
        {
            fenceData = new List<ResultFenceData_Circle>();
        }
    }

    /// <summary>
    /// Centre and radius are strings here, whereas MarkerJsonModel holds Radius as a uint, so
    /// moving a radius between the two needs an explicit parse.
    /// </summary>
    public class ResultFenceData_Circle
    {
        [JsonProperty("properties")]
        public Data_Properties propertiesData;

        /// <summary>
        /// 围栏ID
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 中心点纬度
        /// </summary>
        [JsonProperty("centerLat")]
        public string CenterLat { get; set; }

        /// <summary>
        /// 中心点经度
        /// </summary>
        [JsonProperty("centerLng")]
        public string CenterLng { get; set; }

        /// <summary>
        /// 围栏的半径
        /// </summary>
        [JsonProperty("radius")]
        public string Radius { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [JsonProperty("endTime")]
        public string endTime { get; set; }

        /// <summary>
        /// //最大速度
        /// </summary>
        [JsonProperty("maxSpeed")]
        public int maxSpeed { get; set; }

        /// <summary>
        /// 超速持续时间
        /// </summary>
        [JsonProperty("overSpeedDuration")]
        public int overSpeedDuration { get; set; }
        /// <summary>
        /// 夜间最大速度
        /// </summary>
        [JsonProperty("maxSpeedAtNight")]
        public int maxSpeedAtNight { get; set; }

        /// <summary>
        /// 围栏名
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Pre-creates propertiesData so that its flags read as 0 when the reply omits
        /// "properties".
        /// </summary>
        public ResultFenceData_Circle()
        {
            propertiesData = new Data_Properties();
        }
    }

    /// <summary>
    /// Switch set shared by the circle, rectangle, polygon and line items. Every member is an int,
    /// so values outside those listed in the comments pass through unchanged, and nothing here
    /// validates them.
    /// </summary>
    public class Data_Properties
    {
        /// <summary>
        /// 是否启用时间判断,0不启用，1启用
        /// </summary>
        [JsonProperty("useTimeSpan")]
        public int UseTimeSpan { get; set; }

        /// <summary>
        /// 是否启用速度判断，0不启用，1启用
        /// </summary>
        [JsonProperty("useSpeedLimit")]
        public int UseSpeedLimit { get; set; }

        /// <summary>
        /// 离开告警,//是否向驾驶员告警，0是不告警，1是告警，2是持续告警   默认不告警
        /// </summary>
        [JsonProperty("warnToDriverWhenLeaving")]
        public int WarnToDriverWhenLeaving { get; set; }

        /// <summary>
        /// 进入告警,//是否向驾驶员告警，0是不告警，1是告警，2是持续告警   默认不告警
        /// </summary>
        [JsonProperty("warnToDriverWhenEntering")]
        public int WarnToDriverWhenEntering { get; set; }

        /// <summary>
        /// 离开通知，//是否向平台上传消息，0是不上传，1是上传，2是持续上传消息，默认是0不上传
        /// </summary>
        [JsonProperty("notifyToPlatformWhenLeaving")]
        public int NotifyToPlatformWhenLeaving { get; set; }

        /// <summary>
        /// 进入通知，//是否向平台上传消息，0是不上传，1是上传，2是持续上传消息，默认是0不上传
        /// </summary>
        [JsonProperty("notifyToPlatformWhenEntering")]
        public int NotifyToPlatformWhenEntering { get; set; }

        /// <summary>
        /// 纬度类型（1北纬/0南纬）
        /// </summary>
        [JsonProperty("latType")]
        public int LatType { get; set; }

        /// <summary>
        /// 经度类型（1东经/0西经）
        /// </summary>
        [JsonProperty("lntType")]
        public int LntType { get; set; }

        /// <summary>
        /// 门锁状态，0关门 1开门
        /// </summary>
        [JsonProperty("doorLock")]
        public int DoorLock { get; set; }

        /// <summary>
        ///是否启用与中心管理者的连接 0不打开, 1打开
        /// </summary>
        [JsonProperty("startCommunication")]
        public int StartCommunication { get; set; }

        /// <summary>
        /// 是否启用采集状态码 0不打开, 1打开                    
        /// </summary>
        [JsonProperty("startCollectionStatus")]
        public int StartCollectionStatus { get; set; }
    }
}
