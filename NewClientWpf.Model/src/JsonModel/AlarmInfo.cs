using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    #region 电子围栏设置——多边形
    /// <summary>
    /// 设置电子围栏——多边形
    /// </summary>
    public class PolygonSetRequestModel : SetAreaRequestModel
    {
        /// <summary>
        /// Starts the area list empty, so "areas" serializes as an empty array until areas are
        /// added.
        /// </summary>
        public PolygonSetRequestModel()
        {
            // The list holds PolygonAreaModel items, each of which brings its own vertex list and
            // its own properties object.
            this.PolygonAreas = new System.Collections.Generic.List<PolygonAreaModel>();
        }

        /// <summary>
        /// 操作类型 0增1删2修改
        /// </summary>
        [JsonProperty(PropertyName = "operType")]
        public int OperateType { get; set; }

        /// <summary>
        /// 区域 对象集合
        /// </summary>
        [JsonProperty(PropertyName = "areas")]
        public System.Collections.Generic.List<PolygonAreaModel> PolygonAreas { get; set; }
    }

    /// <summary>
    /// 设置电子围栏——多边形——2019协议
    /// </summary>
    public class Jt2019PolygonSetRequestModel : SetAreaRequestModel
    {
        /// <summary>
        /// Mirrors PolygonSetRequestModel but for the 2019 area types. Keep both classes in step
        /// when the shared keys change.
        /// </summary>
        public Jt2019PolygonSetRequestModel()
        {
            // Holds Jt2019PolygonAreaModel items, whose properties object carries the 2019 extra
            // flags.
            this.PolygonAreas = new System.Collections.Generic.List<Jt2019PolygonAreaModel>();
        }

        /// <summary>
        /// 操作类型 0增1删2修改
        /// </summary>
        [JsonProperty(PropertyName = "operType")]
        public int OperateType { get; set; }

        /// <summary>
        /// 区域 对象集合
        /// </summary>
        [JsonProperty(PropertyName = "areas")]
        public System.Collections.Generic.List<Jt2019PolygonAreaModel> PolygonAreas { get; set; }
    }

    /// <summary>
    /// 区域
    /// </summary>
    public class PolygonAreaModel : AreaBaseModel
    {
        /// <summary>
        /// Starts each polygon with an empty vertex list. The "points" array stays empty until
        /// vertices are added.
        /// </summary>
        public PolygonAreaModel()
        {
            // Vertices serialize in list order, so the order of Add calls is the order the
            // polygon's points are sent in.
            this.Points = new System.Collections.Generic.List<PolygonPointModel>();
        }

        /// <summary>
        /// 顶点经纬度 集合
        /// </summary>
        [JsonProperty(PropertyName = "points")]
        public System.Collections.Generic.List<PolygonPointModel> Points { get; set; }
    }

    /// <summary>
    /// 2019协议
    /// </summary>
    public class Jt2019PolygonAreaModel : Jt2019AreaBaseModel
    {
        /// <summary>
        /// Uses the same vertex type as PolygonAreaModel, so a point list can be copied between the
        /// two area kinds.
        /// </summary>
        public Jt2019PolygonAreaModel()
        {
            // Vertices serialize in list order, as in PolygonAreaModel.
            this.Points = new System.Collections.Generic.List<PolygonPointModel>();
        }

        /// <summary>
        /// 顶点经纬度 集合
        /// </summary>
        [JsonProperty(PropertyName = "points")]
        public System.Collections.Generic.List<PolygonPointModel> Points { get; set; }
    }

    /// <summary>
    /// 顶点 经纬度
    /// </summary>
    public class PolygonPointModel
    {
        /// <summary>
        /// 维度
        /// </summary>
        [JsonProperty(PropertyName = "lat")]
        public double Latitude { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty(PropertyName = "lng")]
        public double Longitude { get; set; }
    }
    #endregion
    /// <summary>
    /// 电话回拨
    /// </summary>
    public class TelCallbackModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        /// 把车辆标识号集合
        /// </summary>
        [JsonProperty(PropertyName = "devIdnos")]
        public string devIdnos { get; set; }

        /// <summary>
        /// 呼叫类型实时监听，1：主动呼叫，2：被动呼叫
        /// </summary>
        [JsonProperty(PropertyName = "callType")]
        public int callType { get; set; }

        /// <summary>
        /// 回拨电话号码
        /// </summary>
        [JsonProperty(PropertyName = "callBackNumber")]
        public string callBackNumber { get; set; }
    }

    /// <summary>
    /// The reply to a call-back request. Here "status" is read as an int, so a JSON value that
    /// cannot convert to an int fails deserialization of this model.
    /// </summary>
    public class TelCallbackModelResultModel
    {
        /// <summary>
        /// true、false
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int status { get; set; }

        /// <summary>
        /// The text that accompanies the status in the reply.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string message { get; set; }
    }
    /// <summary>
    /// 单向录音控制
    /// </summary>
    public class StartAudioRecordModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        /// 把车辆标识号集合
        /// </summary>
        [JsonProperty(PropertyName = "devIdnos")]
        public string devIdnos { get; set; }

        /// <summary>
        /// 开始与结束1：开始，0：结束
        /// </summary>
        [JsonProperty(PropertyName = "action")]
        public int action { get; set; }

        /// <summary>
        /// 录音时长
        /// </summary>
        [JsonProperty(PropertyName = "recordTime")]
        public int recordTime { get; set; }

        /// <summary>
        /// 是否上传
        /// </summary>
        [JsonProperty(PropertyName = "upload")]
        public bool upload { get; set; }

        /// <summary>
        /// 采样率0：8k
        /// </summary>
        [JsonProperty(PropertyName = "sampleRate")]
        public int sampleRate { get; set; }
    }

    /// <summary>
    /// The reply to an audio-record command. Here "status" is read as a string, so any JSON scalar
    /// in that position is accepted.
    /// </summary>
    public class StartAudioRecordModelResultModel
    {
        /// <summary>
        /// true、false
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string status { get; set; }

        /// <summary>
        /// The text that accompanies the status in the reply.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string message { get; set; }
    }

    /// <summary>
    /// 自定义事件设置
    /// </summary>
    public class EvenSetModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        /// Starts the events list empty, so a request built without any events still serializes
        /// "events" as an empty array rather than null. Callers can also Add to it without checking
        /// for null.
        /// </summary>
        public EvenSetModel()
        {
            // The property is named channel, but its JSON key is "events", as set by the attribute
            // on the property.
            this.channel = new System.Collections.Generic.List<Event>();
        }

        /// <summary>
        /// 把车辆标识号集合
        /// </summary>
        [JsonProperty(PropertyName = "devIdno")]
        public string devIdnos { get; set; }

        /// <summary>
        /// 设置类型
        /// </summary>
        [JsonProperty(PropertyName = "operType")]
        public int operType { get; set; }


        /// <summary>
        /// 配置管理
        /// </summary>
        [JsonProperty(PropertyName = "events")]
        public System.Collections.Generic.List<Event> channel { get; set; }
    }

    /// <summary>
    /// Neither property here has a JsonProperty attribute, so Newtonsoft.Json uses the C# member
    /// names "eventType" and "content" as the JSON keys. Renaming either property changes the wire
    /// format.
    /// </summary>
    public class Event
    {


        /// <summary>
        /// Serialized under its own name "eventType", because no attribute overrides it.
        /// </summary>
        public int eventType { get; set; }


        /// <summary>
        /// Serialized under its own name "content", because no attribute overrides it.
        /// </summary>
        public string content { get; set; }
    }

    /// <summary>
    /// The reply to a custom event setting. Here "status" is read as a string.
    /// </summary>
    public class EvenSetModelResultModel
    {
        /// <summary>
        /// true、false
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string status { get; set; }

        /// <summary>
        /// The text that accompanies the status in the reply.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string message { get; set; }
    }
    /// <summary>
    /// 上下线结果推送
    /// </summary>
    public class DevOnlineStatusModel : PushResultModel
    {
        /// <summary>
        /// 1在线，2线，3注销，4游客超时退出
        /// </summary>
        [JsonProperty(PropertyName = "flag")]
        public int Online { get; set; }

        /// <summary>
        /// 设备类型，例如：6
        /// </summary>
        [JsonProperty(PropertyName = "devType")]
        public int DevType { get; set; }

        /// <summary>
        /// 服务器ID(地址)
        /// </summary>
        [JsonProperty(PropertyName = "serverId")]
        public string ServerId { get; set; }

        /// <summary>
        /// 终端IMEI
        /// </summary>
        [JsonProperty(PropertyName = "iMEI")]
        public string Imei { get; set; }

        /// <summary>
        /// 终端软件版
        /// </summary>
        [JsonProperty(PropertyName = "softVersion")]
        public string SoftVersion { get; set; }
    }

    /// <summary>
    /// 连接保持结果
    /// </summary>
    public class LinkStatusModel
    {
        /// <summary>
        /// 平台发送的命令/设备响应的命令
        /// </summary>
        [JsonProperty(PropertyName = "platCmd")]
        public string PlatCmd { get; set; }

        /// <summary>
        /// 1成功响应，0失败响应
        /// </summary>
        [JsonProperty(PropertyName = "result")]
        public int Result { get; set; }

        /// <summary>
        /// 设备响应的应答码,0表示命令正以解析,1相应命令已收到,2消息已发送到GPS节点
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }
    }

    /// <summary>
    /// 当前存在超速驾驶疲劳驾驶时上报驾驶员信息
    /// </summary>
    public class DriverInfoModel : PushCmdEventResultModel
    {
        /// <summary>
        /// 驾驶员姓名
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 驾驶员操作时间yyyyMMddhhmmss
        /// </summary>
        [JsonProperty(PropertyName = "operationTime")]
        public string OperationTime { get; set; }

        /// <summary>
        /// 身份证
        /// </summary>
        [JsonProperty(PropertyName = "personalID")]
        public string PersonalId { get; set; }

        /// <summary>
        /// 证件编码
        /// </summary>
        [JsonProperty(PropertyName = "certificateCode")]
        public string CertificateCode { get; set; }

        /// <summary>
        /// 发证机关
        /// </summary>
        [JsonProperty(PropertyName = "issuingAgency")]
        public string IssuingAgency { get; set; }

        /// <summary>
        /// 0、驾驶员未变更,1、驾驶员变更
        /// </summary>
        [JsonProperty(PropertyName = "isMatch")]
        public int IsMatch { get; set; }

        /// <summary>
        /// 1:上班；2：下班
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public int State { get; set; }
    }

    /// <summary>
    /// 从业资格信息——2013新协议模型
    /// </summary>
    public class JtNewDriverInfoModel : DriverInfoModel
    {
        /// <summary>
        /// 0：读卡，1：下班；2：三次读卡失败
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public int State { get; set; }

        /// <summary>
        /// 卡有效期
        /// </summary>
        [JsonProperty(PropertyName = "cardValidDate")]
        public string CardValidDate { get; set; }

        /// <summary>
        /// IC读卡状态——0：成功读取；1：超时；2：卡数据错误
        /// </summary>
        [JsonProperty(PropertyName = "icReadResult")]
        public int IcCardReadState { get; set; }
    }

    /// <summary>
    /// 司机信息
    /// </summary>
    public class OnDutyDriverInfoModel
    {
        /// <summary>
        /// 司机姓名
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string DriverName { get; set; }

        /// <summary>
        /// 从业资格证号
        /// </summary>
        [JsonProperty(PropertyName = "certificateCodeFromDev")]
        public string CertificateFromDev { get; set; }

        /// <summary>
        /// 设备id
        /// </summary>
        [JsonProperty(PropertyName = "devIdno")]
        public string DevId { get; set; }

        /// <summary>
        /// 上班时间
        /// </summary>
        [JsonProperty(PropertyName = "swipeTime")]
        public string SwipeTime { get; set; }

        /// <summary>
        /// 签到方式,1：身份证，2：IC卡
        /// </summary>
        [JsonProperty(PropertyName = "signWay")]
        public int SignWay { get; set; }
    }

    /// <summary>
    /// 宣传、菜单设置
    /// </summary>
    public class InfoBroadAndMenuSettingModel : PushResultModel
    {
        /// <summary>
        /// 0:广告 1:菜单 2:公告
        /// </summary>
        [JsonProperty(PropertyName = "msgType")]
        public int MsgType { get; set; }

        /// <summary>
        /// 标记位.1:点播 2:定时 3:循环
        /// </summary>
        [JsonProperty(PropertyName = "msgFlag")]
        public int MsgFlag { get; set; }
    }

    /// <summary>
    /// 查询终端抓拍
    /// </summary>
    public class CameraSnapshotModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        /// 指定设备
        /// </summary>
        [JsonProperty(PropertyName = "devIdno")]
        public string devIdnos { get; set; }

        /// <summary>
        /// 抓拍方式
        /// </summary>
        [JsonProperty(PropertyName = "snapshotType")]
        public int snapshotType { get; set; }

        /// <summary>
        /// 通道
        /// </summary>
        [JsonProperty(PropertyName = "channel")]
        public int channel { get; set; }

        /// <summary>
        /// 张数，最多一次性抓5张
        /// </summary>
        [JsonProperty(PropertyName = "number")]
        public int number { get; set; }

        /// <summary>
        /// 间隔：如果张数大于1，此参数必选
        /// </summary>
        [JsonProperty(PropertyName = "interval")]
        public int interval { get; set; }

        /// <summary>
        /// 录像时长
        /// </summary>
        [JsonProperty(PropertyName = "recordingTime")]
        public int recordingTime { get; set; }

        /// <summary>
        /// 是否上传
        /// </summary>
        [JsonProperty(PropertyName = "upload")]
        public bool upload { get; set; }

        /// <summary>
        /// 分辨率
        /// 0: 320*240(QVGA)
        /// 1: 640*480(VGA)
        /// 2: 800*600(SVGA)
        /// 3: 1024*768(XGA)
        /// 4: 1280*720(720P)
        /// 5: 1280*960(960P)  
        /// </summary>
        [JsonProperty(PropertyName = "resolution")]
        public int resolution { get; set; }

        /// <summary>
        /// 0:低 1:中 2:高
        /// </summary>
        [JsonProperty(PropertyName = "compress")]
        public int compress { get; set; }

        /// <summary>
        /// 亮度
        /// </summary>
        [JsonProperty(PropertyName = "brightness")]
        public int brightness { get; set; }

        /// <summary>
        /// 对比度
        /// </summary>
        [JsonProperty(PropertyName = "contrast")]
        public int contrast { get; set; }

        /// <summary>
        /// 饱和度
        /// </summary>
        [JsonProperty(PropertyName = "saturation")]
        public int saturation { get; set; }

        /// <summary>
        /// 色度
        /// </summary>
        [JsonProperty(PropertyName = "chroma")]
        public int chroma { get; set; }
    }

    /// <summary>
    /// The reply to a snapshot command. Here "status" is read as an int, so a non-numeric value
    /// fails deserialization.
    /// </summary>
    public class CameraSnapshotResultModel
    {
        /// <summary>
        /// true、false
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int status { get; set; }

        /// <summary>
        /// The text that accompanies the status in the reply.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string message { get; set; }
    }

    /// <summary>
    /// 动态问答下发
    /// </summary>
    /// 
    public class QuestionDownModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        /// Starts the answer list empty, so a question with no candidate answers serializes
        /// "answers" as an empty array instead of null.
        /// </summary>
        public QuestionDownModel()
        {
            // When Newtonsoft.Json deserializes, it fills this existing list by default instead of
            // replacing it.
            answers = new System.Collections.Generic.List<Answer>();
        }

        /// <summary>
        /// 问题下发索引号1<->600
        /// </summary>
        [JsonProperty(PropertyName = "questionIndex")]
        public int QuestionIndex { get; set; }

        /// <summary>
        /// 多个车辆标识可以用','分开
        /// </summary>
        [JsonProperty(PropertyName = "devIdnos")]
        public string devIdnos { get; set; }

        /// <summary>
        /// 0：选择;1：单选目前没有
        /// </summary>
        [JsonProperty(PropertyName = "questionType0")]
        public int questionType0 { get; set; }

        /// <summary>
        /// ISO-8859-1编码,等同'3'：问题4先转utf-8，再转成字符串，在转成ISO-8859-1
        /// </summary>
        [JsonProperty(PropertyName = "questionType3")]
        public int questionType3 { get; set; }

        /// <summary>
        /// GB2312编码
        /// </summary>
        [JsonProperty(PropertyName = "questionType4")]
        public int questionType4 { get; set; }

        /// <summary>
        /// 问题描述
        /// </summary>
        [JsonProperty(PropertyName = "question")]
        public string question { get; set; }

        /// <summary>
        /// 多个答案
        /// </summary>
        [JsonProperty(PropertyName = "answers")]
        public System.Collections.Generic.List<Answer> answers { get; set; }
    }
    /// <summary>
    /// 答案
    /// </summary>
    public class Answer
    {

        /// <summary>
        /// 候选答案ID
        /// </summary>
        [JsonProperty(PropertyName = "answerId")]
        public int answerId { get; set; }

        /// <summary>
        /// 候选答案内容
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string content { get; set; }
    }

    /// <summary>
    /// QuestionResultModel(推送返回问题及回答)
    /// </summary>
    public class QuestionResultModel : NewClientWpf.Infrastructure.ResponseBaseModel
    {
        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty(PropertyName = "devIDNO")]
        public string devIDNO { get; set; }

        /// <summary>
        /// 车牌（一般是设备IDNO）
        /// </summary>
        [JsonProperty(PropertyName = "plateIdNo")]
        public string plateIdNo { get; set; }

        /// <summary>
        /// 车牌颜色
        /// </summary>
        [JsonProperty(PropertyName = "plateColor")]
        public int PlateColor { get; set; }

        /// <summary>
        /// 状态：0：成功，1：失败
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string status { get; set; }

        /// <summary>
        /// 答案
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public AnswerDataModel Data { get; set; }
    }

    /// <summary>
    /// 答案数据模型
    /// </summary>
    public class AnswerDataModel
    {
        /// <summary>
        /// 多个答案可以用','分开问题下发序列号唯一确认
        /// </summary>
        [JsonProperty(PropertyName = "answerId")]
        public int AnswerId { get; set; }

        /// <summary>
        /// 前端（1043问题下发）已知的索引来确认，1<->60
        /// </summary>
        [JsonProperty(PropertyName = "questionIndex")]
        public int QuestionIndex { get; set; }

        /// <summary>
        /// 答题时间
        /// </summary>
        [JsonProperty(PropertyName = "dateTime")]
        public System.DateTime AnswerTime { get; set; }
    }

    #region 推送

    /// <summary>
    /// AnswerModel（推送下发问题的回答）
    /// </summary>
    public class AnswerModel : PushResultModel
    {
        /// <summary>
        /// 问题索引
        /// </summary>
        [JsonProperty(PropertyName = "questionIndex")]
        public int QuestionIndex { get; set; }

        /// <summary>
        /// 选中的答案（存放选中答案id）
        /// </summary>
        [JsonProperty(PropertyName = "answerId")]
        public int AnswerId { get; set; }
    }
    #endregion

    #region 查询租户服务

    /// <summary>
    /// 通用结果模型
    /// </summary>
    public class CommonResultModel : NewClientWpf.Infrastructure.ResponseBaseModel
    {
        /// <summary>
        /// IMEI号
        /// </summary>
        [JsonProperty(PropertyName = "devIDNO")]
        public string DevId { get; set; }

        /// <summary>
        /// 终端型号
        /// </summary>
        [JsonProperty(PropertyName = "device")]
        public string Device { get; set; }

        /// <summary>
        /// 车牌号
        /// </summary>
        [JsonProperty(PropertyName = "plateIdNo")]
        public string VehicleNo { get; set; }
    }
    #endregion

    #region 推送

    /// <summary>
    /// 压缩上报数据
    /// </summary>
    public class CompressedDataModel : PushResultModel
    {
        /// <summary>
        /// 压缩前数据长度
        /// </summary>
        [JsonProperty(PropertyName = "datalen")]
        public string DataLen { get; set; }

        /// <summary>
        /// 经Base64加密的压缩数据
        /// </summary>
        [JsonProperty(PropertyName = "compressedData")]
        public string CompressedData { get; set; }
    }

    /// <summary>
    /// 终端送达事项确认
    /// </summary>
    public class DeliveryTickModel : PushResultModel
    {
        /// <summary>
        /// 送达事件唯一标识符
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string EventContent { get; set; }
    }

    /// <summary>
    /// 终端事件报告
    /// </summary>
    public class EventReportModel : PushResultModel
    {
        /// <summary>
        /// 事件id
        /// </summary>
        [JsonProperty(PropertyName = "eventType")]
        public int EventId { get; set; }

        /// <summary>
        /// 事件内容
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string EventContent { get; set; }
    }

    #endregion

    /// <summary>
    /// 登录
    /// </summary>
    public class LoginRequestModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        /// 登录用户名
        /// </summary>
        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        /// <summary>
        /// 租户效验码
        /// </summary>
        [JsonProperty(PropertyName = "aid")]
        public string Aid { get; set; }

        /// <summary>
        /// 请求连接生成唯一客户端编码
        /// </summary>
        [JsonProperty(PropertyName = "clientid")]
        public string ClientId { get; set; }

        /// <summary>
        /// 账号是否管理员false|true
        /// </summary>
        [JsonProperty(PropertyName = "isAdmin")]
        public string IsAdmin { get; set; }

        /// <summary>
        /// 是否授权  录入的用户权限的校验码
        /// </summary>
        [JsonProperty(PropertyName = "auth")]
        public string Auth { get; set; }

        /// <summary>
        /// 请求类型=0：用 户；1：终端
        /// </summary>
        [JsonProperty(PropertyName = "frontEndType")]
        public int FrontEndType { get; set; }

        /// <summary>
        /// 取消哪些推送内容的订阅
        /// </summary>
        [JsonProperty(PropertyName = "unSubscribeItem")]
        public uint UnSubscribeItem { get; set; }
    }

    #region 多媒体文件上传
    
    /// <summary>
    /// 多媒体文件上传推送
    /// </summary>
    public class MediaUploadModel : PushResultModel
    {
        /// <summary>
        /// 多媒体id
        /// </summary>
        [JsonProperty(PropertyName = "mediaId")]
        public int MediaId { get; set; }

        /// <summary>
        /// 多媒体类型
        /// </summary>
        [JsonProperty(PropertyName = "mediaType")]
        public int MediaType { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        [JsonProperty(PropertyName = "codec")]
        public int Codec { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        [JsonProperty(PropertyName = "eventType")]
        public int EventType { get; set; }

        /// <summary>
        /// 文件通道
        /// </summary>
        [JsonProperty(PropertyName = "channel")]
        public int ChannelIndex { get; set; }

        /// <summary>
        /// 文件名,如：/mnt/sdcard/G999903330001/20150826/image/MEDIA_176649.jpg
        /// </summary>
        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// 文件路径
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string MediaUrl { get; set; }
    }
    #endregion
    /// <summary>
    /// The shared envelope for pushed messages. Every push type that derives from it carries the
    /// "event" name, "devIdno", "dateTime", "plateIdNo" and "plateColor" keys, so a change here
    /// changes every derived push model at once.
    /// </summary>
    public class PushResultModel
    {
        /// <summary>
        /// 推送结果类型的事件名
        /// </summary>
        [JsonProperty(PropertyName = "event")]
        public string EventCmd { get; set; }

        /// <summary>
        /// 设备
        /// </summary>
        [JsonProperty(PropertyName = "devIdno")]
        public string DevId { get; set; }

        /// <summary>
        /// 上报时间
        /// </summary>
        [JsonProperty(PropertyName = "dateTime")]
        public string ReportTime { get; set; }

        /// <summary>
        /// 车牌
        /// </summary>
        [JsonProperty(PropertyName = "plateIdNo")]
        public string PlateIdNo { get; set; }

        /// <summary>
        /// 车牌颜色
        /// </summary>
        [JsonProperty(PropertyName = "plateColor")]
        public int PlateColor { get; set; }
    }

    /// <summary>
    /// A query body that targets one device through "devIdno".
    /// </summary>
    public class QueryParamModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty(PropertyName = "devIdno")]
        public string DevId { get; set; }
    }

    /// <summary>
    /// A query body that targets several devices through the single string key "devIdnos", as
    /// opposed to the single-device "devIdno" in QueryParamModel.
    /// </summary>
    public class QueryMultiParamModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        /// 设备Ids
        /// </summary>
        [JsonProperty(PropertyName = "devIdnos")]
        public string DevIds { get; set; }
    }

    #region 电子围栏设置——矩形

    /// <summary>
    /// A rectangle fence request. Each area is defined by its top-left and bottom-right corners
    /// rather than by a vertex list.
    /// </summary>
    public class RectangleSetRequestModel : SetAreaRequestModel
    {
        /// <summary>
        /// Starts the area list empty, so "areas" is never serialized as null.
        /// </summary>
        public RectangleSetRequestModel()
        {
            // Each RectangleAreaModel also gets a default properties object from AreaBaseModel.
            this.RectangleAreas = new System.Collections.Generic.List<RectangleAreaModel>();
        }

        /// <summary>
        /// 操作类型 0增1删2修改
        /// </summary>
        [JsonProperty(PropertyName = "operType")]
        public int OperateType { get; set; }

        /// <summary>
        /// 区域 对象集合
        /// </summary>
        [JsonProperty(PropertyName = "areas")]
        public System.Collections.Generic.List<RectangleAreaModel> RectangleAreas { get; set; }
    }

    /// <summary>
    /// 2019协议
    /// </summary>
    public class Jt2019RectangleSetRequestModel : SetAreaRequestModel
    {
        /// <summary>
        /// The 2019 counterpart of RectangleSetRequestModel. Its operation and area keys are
        /// identical; only the area element type differs.
        /// </summary>
        public Jt2019RectangleSetRequestModel()
        {
            // Starts the area list empty, as in the other fence requests.
            this.RectangleAreas = new System.Collections.Generic.List<Jt2019RectangleAreaModel>();
        }

        /// <summary>
        /// 操作类型 0增1删2修改
        /// </summary>
        [JsonProperty(PropertyName = "operType")]
        public int OperateType { get; set; }

        /// <summary>
        /// 区域 对象集合
        /// </summary>
        [JsonProperty(PropertyName = "areas")]
        public System.Collections.Generic.List<Jt2019RectangleAreaModel> RectangleAreas { get; set; }
    }

    /// <summary>
    /// Corner coordinates are sent as four separate doubles rather than as point objects, for
    /// example "leftTopLat" and "leftTopLng".
    /// </summary>
    public class RectangleAreaModel : AreaBaseModel
    {
        /// <summary>
        /// 左上 纬度
        /// </summary>
        [JsonProperty(PropertyName = "leftTopLat")]
        public double LeftTopLat { get; set; }

        /// <summary>
        /// 左上 经度
        /// </summary>
        [JsonProperty(PropertyName = "leftTopLng")]
        public double LeftTopLng { get; set; }

        /// <summary>
        /// 右下 纬度
        /// </summary>
        [JsonProperty(PropertyName = "rightBottomLat")]
        public double RightBottomLat { get; set; }

        /// <summary>
        /// 右下 经度
        /// </summary>
        [JsonProperty(PropertyName = "rightBottomLng")]
        public double RightBottomLng { get; set; }
    }

    /// <summary>
    /// 2019
    /// </summary>
    public class Jt2019RectangleAreaModel : Jt2019AreaBaseModel
    {
        /// <summary>
        /// 左上 纬度
        /// </summary>
        [JsonProperty(PropertyName = "leftTopLat")]
        public double LeftTopLat { get; set; }

        /// <summary>
        /// 左上 经度
        /// </summary>
        [JsonProperty(PropertyName = "leftTopLng")]
        public double LeftTopLng { get; set; }

        /// <summary>
        /// 右下 纬度
        /// </summary>
        [JsonProperty(PropertyName = "rightBottomLat")]
        public double RightBottomLat { get; set; }

        /// <summary>
        /// 右下 经度
        /// </summary>
        [JsonProperty(PropertyName = "rightBottomLng")]
        public double RightBottomLng { get; set; }
    }
    #endregion

    #region RSA命令
    /// <summary>
    /// RSA公钥解密命令
    /// </summary>
    public class RsaCmdModel
    {
        /// <summary>
        /// EMsgSetCheckIMEI
        /// </summary>
        [JsonProperty(PropertyName = "cmdEvent")]
        public string EventType { get; set; }

        /// <summary>
        /// 車輛標識號
        /// </summary>
        [JsonProperty(PropertyName = "devIdno")]
        public string DevId { get; set; }

        /// <summary>
        /// IMEI码加密字段，上报结果模型（response）下的 Text 是明文
        /// </summary>
        [JsonProperty(PropertyName = "eField")]
        public string Efield { get; set; }

        /// <summary>
        /// IMEI码加密字段，通过查询的nField的值，查询相关数据时会返回带签名过的RSA加密过的这个字段
        /// </summary>
        [JsonProperty(PropertyName = "nField")]
        public string Nfield { get; set; }
    }

    /// <summary>
    /// A tracking control request. Devices are given as one comma-separated string, and a Span of 0
    /// ends tracking, as the comment on that property states.
    /// </summary>
    public class TrackControlModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        /// 设备id多个用","分隔
        /// </summary>
        [JsonProperty(PropertyName = "devIdnos")]
        public string DevIdnos { get; set; }

        /// <summary>
        /// 时间间隔
        /// </summary>
        [JsonProperty(PropertyName = "interval")]
        public int Interval { get; set; }

        /// <summary>
        /// 时长，单位秒，0结束
        /// </summary>
        [JsonProperty(PropertyName = "span")]
        public int Span { get; set; }
    }

    /// <summary>
    /// Pairs a device id with one point. The device key here is "devIDNO", which differs in case
    /// from the "devIdno" key used by the push models.
    /// </summary>
    public class GeoHeatMapTraceModel
    {
        /// <summary>
        /// 设备ID
        /// </summary>
        [JsonProperty(PropertyName = "devIDNO")]
        public string DevIDNO { get; set; }

        /// <summary>
        /// 点位信息
        /// </summary>
        [JsonProperty(PropertyName = "loc")]
        public Locate Loc { get; set; }
    }
    #endregion
    #region 电子围栏设置——父类

    /// <summary>
    /// 设置电子围栏所用——父类
    /// </summary>
    public class SetAreaRequestModel : NewClientWpf.Infrastructure.CommonStructs.RequestBaseModel
    {
        /// <summary>
        ///  设备
        /// </summary>
        [JsonProperty(PropertyName = "devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 区域类型0矩形1多边形
        /// </summary>
        [JsonProperty(PropertyName = "areaType")]
        public int AreaType { get; set; }

    }

    /// <summary>
    /// 区域 父类
    /// </summary>
    public class AreaBaseModel
    {
        /// <summary>
        /// Creates a default properties object so that "properties" is never serialized as null.
        /// All of its flags start at 0.
        /// </summary>
        public AreaBaseModel()
        {
            // Sub-classes inherit this default, so each new area starts with every flag and
            // hemisphere value at 0.
            this.Properties = new PropertiesBaseModel();
        }

        /// <summary>
        /// 区域 Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [JsonProperty(PropertyName = "startTime")]
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [JsonProperty(PropertyName = "endTime")]
        public string EndTime { get; set; }

        /// <summary>
        /// 最高速度
        /// </summary>
        [JsonProperty(PropertyName = "maxSpeed")]
        public int MaxSpeed { get; set; }

        /// <summary>
        /// 超速持续时间
        /// </summary>
        [JsonProperty(PropertyName = "overSpeedDuration")]
        public int OverSpeedDuration { get; set; }

        /// <summary>
        /// 属性
        /// </summary>
        [JsonProperty(PropertyName = "properties")]
        public PropertiesBaseModel Properties { get; set; }

    }

    /// <summary>
    /// 区域 父类
    /// </summary>
    public class Jt2019AreaBaseModel
    {
        /// <summary>
        /// Same default as AreaBaseModel, but it uses the 2019 properties type so that the doorLock
        /// and collection flags are present.
        /// </summary>
        public Jt2019AreaBaseModel()
        {
            // Jt2019PropertiesBaseModel derives from PropertiesBaseModel, so this object also
            // carries every base flag, each starting at 0.
            this.Properties = new Jt2019PropertiesBaseModel();
        }

        /// <summary>
        /// 区域 Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [JsonProperty(PropertyName = "startTime")]
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [JsonProperty(PropertyName = "endTime")]
        public string EndTime { get; set; }

        /// <summary>
        /// 最高速度
        /// </summary>
        [JsonProperty(PropertyName = "maxSpeed")]
        public int MaxSpeed { get; set; }

        /// <summary>
        /// 超速持续时间
        /// </summary>
        [JsonProperty(PropertyName = "overSpeedDuration")]
        public int OverSpeedDuration { get; set; }

        /// <summary>
        /// 夜间最高速度
        /// </summary>
        [JsonProperty(PropertyName = "maxSpeedAtNight")]
        public int MaxSpeedAtNight { get; set; }

        /// <summary>
        /// 路线名称
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 属性
        /// </summary>
        [JsonProperty(PropertyName = "properties")]
        public Jt2019PropertiesBaseModel Properties { get; set; }

    }

    /// <summary>
    /// 区域属性
    /// </summary>
    public class PropertiesBaseModel
    {
        /// <summary>
        /// 是否启用时间信息
        /// </summary>
        [JsonProperty(PropertyName = "useTimeSpan")]
        public int UseTimeSpan { get; set; }

        /// <summary>
        /// 是否启用半段最高速度
        /// </summary>
        [JsonProperty(PropertyName = "useSpeedLimit")]
        public int UseSpeedLimit { get; set; }

        /// <summary>
        /// 离开区域后是否输出报警声光提示信息
        /// </summary>
        [JsonProperty(PropertyName = "warnToDriverWhenLeaving")]
        public int WarnToDriverWhenLeaving { get; set; }

        /// <summary>
        /// 进入区域后是否输出报警声光提示信息
        /// </summary>
        [JsonProperty(PropertyName = "warnToDriverWhenEntering")]
        public int WarnToDriverWhenEntering { get; set; }

        /// <summary>
        /// 离开区域后是否提示平台
        /// </summary>
        [JsonProperty(PropertyName = "notifyToPlatformWhenLeaving")]
        public int NotifyToPlatformWhenLeaving { get; set; }

        /// <summary>
        /// 进入区域后是否提示平台
        /// </summary>
        [JsonProperty(PropertyName = "notifyToPlatformWhenEntering")]
        public int NotifyToPlatformWhenEntering { get; set; }

        /// <summary>
        /// 纬度半球,为0南半球=1北半球
        /// </summary>
        [JsonProperty(PropertyName = "latType")]
        public int LatType { get; set; }

        /// <summary>
        /// 经度半球,为0西半球=1东半球
        /// </summary>
        [JsonProperty(PropertyName = "lntType")]
        public int LngType { get; set; }

        /// <summary>
        /// 区域标志
        /// 进/出区域是否报警给驾驶员(bit0) 0：不报警；1：报警
        /// 进/出区域是否报警给平台(bit1)    0：不报警；1：报警
        /// 进/出区域设路段行驶速度值(bit2)   0：不设置；1：设置
        /// 进/出区域根据时间控制线路通信 （bit3）0：不控制；1：控制
        /// 进/出区域根据时间控制线路驾驶行为统计开关(bit4)    0：不控制；1：控制
        /// </summary>
        [JsonProperty(PropertyName = "areaFlag")]
        public int Areaflag { get; set; }
    }

    /// <summary>
    /// 区域属性——2019协议
    /// </summary>
    public class Jt2019PropertiesBaseModel : PropertiesBaseModel
    {
        /// <summary>
        /// 开启车门属性
        /// </summary>
        [JsonProperty(PropertyName = "doorLock")]
        public int DoorLock { get; set; }

        /// <summary>
        /// 开启采集
        /// </summary>
        [JsonProperty(PropertyName = "startCommunication")]
        public int StartCommunication { get; set; }

        /// <summary>
        /// 开启采集状态
        /// </summary>
        [JsonProperty(PropertyName = "startCollectionStatus")]
        public int StartCollectionStatus { get; set; }
    }
    #endregion
    /// <summary>
    /// A pushed transparent-port message. DataType selects how the content text is interpreted,
    /// using the codes listed on that property.
    /// </summary>
    public class TransparentPortDataModel : PushResultModel
    {
        /// <summary>
        /// 数据消息类型 0定位汇报参数1事件提示2提问下发3提问问题4短信中心号5车辆控制，此消息直接导航
        /// </summary>
        [JsonProperty(PropertyName = "dataType")]
        public int DataType { get; set; }

        /// <summary>
        /// 返回数据文本内容
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string EventContent { get; set; }
    }

    /// <summary>
    /// 定制GPS 终端报警推送
    /// </summary>
    public class VehicleMonitorAlarmPushModel
    {
        /// <summary>
        /// 推送命令类型符
        /// </summary>
        [JsonProperty(PropertyName = "event")]
        public string EventCmd { get; set; }

        /// <summary>
        /// 设备 I D
        /// </summary>
        [JsonProperty(PropertyName = "devIdno")]
        public string DevId { get; set; }

        /// <summary>
        /// 车牌
        /// </summary>
        [JsonProperty(PropertyName = "plateIdNo")]
        public string VehicleNo { get; set; }

        /// <summary>
        /// 主数据包
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public VehicleMonitorAlarmParams Monitor { get; set; }
    }

    /// <summary>
    /// 数据包
    /// </summary>
    public class VehicleMonitorAlarmParams
    {
        /// <summary>
        /// 报警ID
        /// </summary>
        [JsonProperty(PropertyName = "alarmId")]
        public uint AlarmId { get; set; }

        /// <summary>
        /// 报警标志状态
        /// </summary>
        [JsonProperty(PropertyName = "alarmState")]
        public int AlarmState { get; set; }

        /// <summary>
        /// 报警类型 0紧急1疲劳2危险3违规4违章5故障
        /// </summary>
        [JsonProperty(PropertyName = "alarmType")]
        public int AlarmType { get; set; }

        /// <summary>
        /// 报警级别 1一级(提醒)报警109汽车危险预警20114二级(警示)报警3三级(严重)报警13危险预警20113
        /// </summary>
        [JsonProperty(PropertyName = "alarmLevel")]
        public int AlarmLevel { get; set; }

        /// <summary>
        /// 疲劳程度
        /// </summary>
        [JsonProperty(PropertyName = "fatiguedStrength")]
        public int FatiguedStrength { get; set; }

        /// <summary>
        /// 速度
        /// </summary>
        [JsonProperty(PropertyName = "vehicleSpeed")]
        public int VehicleSpeed { get; set; }

        /// <summary>
        /// 海拔
        /// </summary>
        [JsonProperty(PropertyName = "vehicleAltitude")]
        public int VehicleAltitude { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        [JsonProperty(PropertyName = "lat")]
        public uint Lat { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty(PropertyName = "lnt")]
        public uint Lnt { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        [JsonProperty(PropertyName = "dateTime")]
        public string AlarmTime { get; set; }

        /// <summary>
        /// 告警状态
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public int State { get; set; }

        /// <summary>
        /// 附件总数
        /// </summary>
        [JsonProperty(PropertyName = "attachFileNum")]
        public uint AttachFileNum { get; set; }
    }

    /// <summary>
    /// A pushed location and state report. It adds the fields "loc", "altitude", "speed", "angle",
    /// "mileage", "fuel", "odometerReadings" and "status" to the common push envelope.
    /// </summary>
    public class VehicleStatePushModel : PushResultModel
    {
        /// <summary>
        /// 先返回高德坐标，没做偏移的坐标，自动识别偏移
        /// </summary>
        [JsonProperty(PropertyName = "loc")]
        public LocModel Location { get; set; }

        /// <summary>
        /// 海拔
        /// </summary>
        [JsonProperty(PropertyName = "altitude")]
        public int Altitude { get; set; }

        /// <summary>
        /// 速度
        /// </summary>
        [JsonProperty(PropertyName = "speed")]
        public double Speed { get; set; }

        /// <summary>
        /// 方位角度
        /// </summary>
        [JsonProperty(PropertyName = "angle")]
        public int Angle { get; set; }

        /// <summary>
        /// 里程
        /// </summary>
        [JsonProperty(PropertyName = "mileage")]
        public double Mileage { get; set; }

        /// <summary>
        /// 油位
        /// </summary>
        [JsonProperty(PropertyName = "fuel")]
        public double Fuel { get; set; }

        /// <summary>
        /// 里程表读数
        /// </summary>
        [JsonProperty(PropertyName = "odometerReadings")]
        public double OdoMeterReadings { get; set; }

        /// <summary>
        /// 设备报警状态
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public DevAlarmStatusModel Status { get; set; }
    }

    #region 子类
    /// <summary>
    /// Holds one coordinate pair. The JSON keys are "lng" and "lat", and both are read as double.
    /// </summary>
    public class LocModel
    {
        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty(PropertyName = "lng")]
        public double Longitude { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        [JsonProperty(PropertyName = "lat")]
        public double Latitude { get; set; }
    }
    #endregion

    #region 推送

    /// <summary>
    /// 告警推送确认
    /// </summary>
    public class AlarmConfirmJsonModel
    {
        /// <summary>
        /// Has no members, so serializing it writes an empty JSON object and deserializing into it
        /// keeps no fields of the incoming message.
        /// </summary>
        public AlarmConfirmJsonModel()
        {
        }
    }

    /// <summary>
    /// 电子围栏进/出告警推送
    /// </summary>
    public class AlarmFenceJsonModel
    {
        /// <summary>
        /// 围栏类型12圆形3多边形4路线
        /// </summary>
   [JsonProperty(PropertyName = "fenceType")]
        public int FenceType { get; set; }

        /// <summary>
        /// 围栏ID
        /// </summary>
   [JsonProperty(PropertyName = "fenceID")]
        public int FenceId { get; set; }
    }

    /// <summary>
    /// 进出越界推送
    /// </summary>
    public class AlarmAreaLineInOutJsonModel : AlarmFenceJsonModel
    {
        /// <summary>
        /// 报警流水号
        /// </summary>
        [JsonProperty(PropertyName = "alarmSN")]
        public int AlarmSn { get; set; }

        /// <summary>
        /// 1为进入围栏时提醒；0为出围栏时提醒
        /// </summary>
        [JsonProperty(PropertyName = "isEntering")]
        public int IsEntering { get; set; }
    }
    #endregion
}
