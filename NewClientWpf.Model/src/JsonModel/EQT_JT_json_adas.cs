using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Request that sends a text-to-speech alarm message to the devices in DevIds, with the alarm
    /// details nested under "parameters".
    /// </summary>
    public class SendAlarmTtsRequest : RequestBaseModel
    {
        /// <summary>
        /// 设备通讯号
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; } = null;

        /// <summary>
        /// Stays null unless the caller sets it, and a null object is written into the request as
        /// it is.
        /// </summary>
        [JsonProperty("parameters")]
        public AlarmIdInfo AlarmInfo { get; set; } = null;
    }


    /// <summary>
    /// The C# name AlarmState maps to the JSON key "alarmFlag"; renaming either side breaks the
    /// match with the server.
    /// </summary>
    public class AlarmIdInfo
    {
        /// <summary>
        /// 界面弹出的报警信息id值
        /// </summary>
        [JsonProperty("alarmId")]
        public int AlarmId { get; set; } = 0;

        /// <summary>
        /// 报警标识
        /// </summary>
        [JsonProperty("alarmFlag")]
        public int AlarmState { get; set; } = 0;

        /// <summary>
        /// 报警等级
        /// </summary>
        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; } = 0;

        /// <summary>
        /// 报警发生时间
        /// </summary>
        [JsonProperty("alarmTime")]
        public string AlarmTime { get; set; } = null;

        /// <summary>
        /// 报警内容
        /// </summary>
        [JsonProperty("alarmContent")]
        public string AlarmContent { get; set; } = null;
    }


    /// <summary>
    /// Request that writes driver-assistance settings to the devices in DevIds; a regional subclass
    /// of AdasParamsModel can be assigned here to send its extra keys too.
    /// </summary>
    public class SetAdasRequestModel : RequestBaseModel
    {
        /// <summary>
        /// 设备通讯号
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; } = null;

        /// <summary>
        /// Declared as the base type, yet Newtonsoft.Json writes the properties of the runtime
        /// object, so a SiChuan or JaltaRio subclass sends its own fields as well.
        /// </summary>
        [JsonProperty("parameters")]
        public AdasParamsModel AdasParams { get; set; } = null;

    }


    /// <summary>
    /// Shared driver-assistance settings; every field defaults to 0 rather than the defaults named
    /// in the comments, so a freshly built object sends 0 for every setting unless each one is
    /// filled in.
    /// </summary>
    public class AdasParamsModel
    {
        /// <summary>
        /// 报警判断阈值车速，单位km/h，默认80。
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; } = 0;

        /// <summary>
        /// 预警提示音音量
        /// 预警提示音音量0~15，数值越大表示音量越大。
        /// </summary>
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; } = 0;

        /// <summary>
        /// 主动抓拍策略
        /// 方案，1：定时触发；2：定距触发
        /// </summary>
        [JsonProperty("activeTakePhotoStrategy")]
        public int ActiveTakePhotoStrategy { get; set; } = 0;

        /// <summary>
        /// "主动抓拍时间间隔
        /// 单位：秒，定时触发方案生效，如果取值为0表示仅报警和事件触发抓拍，其他车载终端无效。"
        /// </summary>
        [JsonProperty("activeTakePhotoTimeInterval")]
        public int ActiveTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// "主动抓拍距离间隔
        /// 单位：米，定距触发方案生效，如果取值为0表示仅报警和事件触发抓拍，"
        /// </summary>
        [JsonProperty("activeTakePhotoDistance")]
        public int ActiveTakePhotoDistance { get; set; } = 0;

        /// <summary>
        /// "每次抓拍张数
        /// 实际拍照张数，每次拍摄张数"
        /// </summary>
        [JsonProperty("activeTakePhotoCountPerTimes")]
        public int ActiveTakePhotoCountPerTimes { get; set; } = 0;

        /// <summary>
        /// 每轮抓拍间隔
        /// </summary>
        [JsonProperty("activeTakePhotoPerTimeInterval")]
        public int ActiveTakePhotoPerTimeInterval { get; set; } = 0;

        /// <summary>
        /// 图像分辨率
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; } = 0;

        /// <summary>
        /// 视频分辨率
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; } = 0;

        /// <summary>
        /// 报警使能
        /// 1：ADAS报警可以触发后续动作 ；0：不触发
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public int AlarmEnabled { get; set; } = 0;

        /// <summary>
        /// 事件使能 1：ADAS事件可以触发后续动作 ；0：不触发
        /// </summary>
        [JsonProperty("eventEnabled")]
        public int EventEnabled { get; set; } = 0;

        /// <summary>
        /// 报警播报频率
        /// 单位秒，报警播报频率
        /// </summary>
        [JsonProperty("barriersAlarmThresholdDistance")]
        public int BarriersAlarmThresholdDistance { get; set; } = 0;

        /// <summary>
        /// 报警阈值等级车速
        /// 单位km/h，如果车速大于此速度，客户端根据设备是否支持抑制判断该报警报警是否抑制或真实。
        /// </summary>
        [JsonProperty("barriersAlarmThresholdLevelSpeed")]
        public int BarriersAlarmThresholdLevelSpeed { get; set; } = 0;

        /// <summary>
        /// 报录像前后时间
        /// 秒，前后各10秒视频
        /// </summary>
        [JsonProperty("barriersAlarmRecordTimeAfterBefore")]
        public int BarriersAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 抓拍张数
        /// 张，张数
        /// </summary>
        [JsonProperty("barriersAlarmTakePhotoCount")]
        public int BarriersAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 抓拍间隔
        /// 每秒拍摄张数
        /// </summary>
        [JsonProperty("barriersAlarmTakePhotoTimeInterval")]
        public int BarriersAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 偏离报警判断次数
        /// </summary>
        [JsonProperty("fCLanesAlarmJudgeTimes")]
        public int FCLanesAlarmJudgeTimes { get; set; } = 0;

        /// <summary>
        /// 偏离报警判断时间
        /// </summary>
        [JsonProperty("fCLanesAlarmJudgeCount")]
        public int FCLanesAlarmJudgeCount { get; set; } = 0;

        /// <summary>
        /// 报警车周阈值等级车速
        /// 单位km/h，如果车速大于此速度，客户端根据设备是否支持抑制判断该报警报警是否抑制或真实。
        /// </summary>
        [JsonProperty("fCLanesAlarmThresholdLevelSpeed")]
        public int FCLanesAlarmThresholdLevelSpeed { get; set; } = 0;

        /// <summary>
        /// 报录像前后时间
        /// 秒，前后各10秒视频
        /// </summary>
        [JsonProperty("fCLanesAlarmRecordTimeAfterBefore")]
        public int FCLanesAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 抓拍张数
        /// 张，张数
        /// </summary>
        [JsonProperty("fCLanesAlarmTakePhotoCount")]
        public int FCLanesAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 抓拍间隔
        /// 每秒拍摄张数
        /// </summary>
        [JsonProperty("fCLanesAlarmTakePhotoTimeInterval")]
        public int FCLanesAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 报警阈值等级车速
        /// 单位km/h，如果车速大于此速度，客户端根据设备是否支持抑制判断该报警报警是否抑制或真实。
        /// </summary>
        [JsonProperty("lanesOffsetAlarmThresholdLevelSpeed")]
        public int LanesOffsetAlarmThresholdLevelSpeed { get; set; } = 0;

        /// <summary>
        /// 报录像前后时间
        /// 秒，前后各10秒视频
        /// </summary>
        [JsonProperty("lanesOffsetAlarmRecordTimeAfterBefore")]
        public int LanesOffsetAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 抓拍张数
        /// 张，张数
        /// </summary>
        [JsonProperty("lanesOffsetAlarmTakePhotoCount")]
        public int LanesOffsetAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 抓拍间隔
        /// 每秒拍摄张数
        /// </summary>
        [JsonProperty("lanesOffsetAlarmTakePhotoTimeInterval")]
        public int LanesOffsetAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 报警判断阈值时间
        /// 碰撞时间阈值
        /// </summary>
        [JsonProperty("fCollisionAlarmThresholdTime")]
        public int FCollisionAlarmThresholdTime { get; set; } = 0;

        /// <summary>
        /// 报警阈值等级车速
        /// 单位km/h，如果车速大于此速度，客户端根据设备是否支持抑制判断该报警报警是否抑制或真实。
        /// </summary>
        [JsonProperty("fCollisionAlarmThresholdLevelSpeed")]
        public int FCollisionAlarmThresholdLevelSpeed { get; set; } = 0;

        /// <summary>
        /// 报录像前后时间
        /// </summary>
        [JsonProperty("fCollisionAlarmRecordTimeAfterBefore")]
        public int FCollisionAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 抓拍张数
        /// </summary>
        [JsonProperty("fCollisionAlarmTakePhotoCount")]
        public int FCollisionAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 抓拍间隔
        /// </summary>
        [JsonProperty("fCollisionAlarmTakePhotoTimeInterval")]
        public int FCollisionAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 报警判断阈值时间
        /// 碰撞时间阈值
        /// </summary>
        [JsonProperty("pCollisionAlarmThresholdTime")]
        public int PCollisionAlarmThresholdTime { get; set; } = 0;

        /// <summary>
        /// 报警判断阈值车速
        /// 单位km/h，如果车速小于此速度则无触发报警
        /// </summary>
        [JsonProperty("pCollisionAlarmEnabledThresholdSpeed")]
        public int PCollisionAlarmEnabledThresholdSpeed { get; set; } = 0;

        /// <summary>
        /// 报录像前后时间
        /// </summary>
        [JsonProperty("pCollisionAlarmRecordTimeAfterBefore")]
        public int PCollisionAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 抓拍张数
        /// </summary>
        [JsonProperty("pCollisionAlarmTakePhotoCount")]
        public int PCollisionAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 抓拍间隔
        /// </summary>
        [JsonProperty("pCollisionAlarmTakePhotoTimeInterval")]
        public int PCollisionAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 报警触发距离
        /// 没在本协议中查到描述
        /// </summary>
        [JsonProperty("vDMonitorAlarmThresholdDistance")]
        public int VDMonitorAlarmThresholdDistance { get; set; } = 0;

        /// <summary>
        /// 报警阈值等级车速
        /// 单位km/h，如果车速大于此速度，客户端根据设备是否支持抑制判断该报警报警是否抑制或真实。
        /// </summary>
        [JsonProperty("vDMonitorAlarmThresholdLevelSpeed")]
        public int VDMonitorAlarmThresholdLevelSpeed { get; set; } = 0;

        /// <summary>
        /// 报录像前后时间
        /// </summary>
        [JsonProperty("vDTCMonitorAlarmRecordTimeAfterBefore")]
        public int VDTCMonitorAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 抓拍张数
        /// </summary>
        [JsonProperty("vDTCMonitorAlarmTakePhotoCount")]
        public int VDTCMonitorAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 抓拍间隔
        /// </summary>
        [JsonProperty("vDTCMonitorAlarmTakePhotoTimeInterval")]
        public int VDTCMonitorAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 一次标识抓拍张数
        /// 抓拍张数	条
        /// </summary>
        [JsonProperty("laneMarkIDTakePhotoCount")]
        public int LaneMarkIDTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 标识抓拍时间间隔
        /// 时间间隔	分
        /// </summary>
        [JsonProperty("laneMarkIDTakePhotoTimeInterval")]
        public int LaneMarkIDTakePhotoTimeInterval { get; set; } = 0;
    }


    /// <summary>
    /// Adds the collision and rollover alarm settings on top of every base setting.
    /// </summary>
    public class SiChuanAdasParamsModel : AdasParamsModel
    {
        /// <summary>
        /// 碰撞侧翻报警报警判断阈值时间
        /// </summary>
        [JsonProperty("collisionOverturnAlarmThresholdTime")]
        public int CollisionOverturnAlarmThresholdTime { get; set; } = 0;


        /// <summary>
        /// 碰撞侧翻报警报警阈值等级车速
        /// </summary>
        [JsonProperty("collisionOverturnAlarmThresholdLevelSpeed")]
        public int CollisionOverturnAlarmThresholdLevelSpeed { get; set; } = 0;


        /// <summary>
        /// 碰撞侧翻报警报录像前后时间
        /// </summary>
        [JsonProperty("collisionOverturnAlarmRecordTimeAfterBefore")]
        public int CollisionOverturnAlarmRecordTimeAfterBefore { get; set; } = 0;


        /// <summary>
        /// 碰撞侧翻报警抓拍张数
        /// </summary>
        [JsonProperty("collisionOverturnAlarmTakePhotoCount")]
        public int CollisionOverturnAlarmTakePhotoCount { get; set; } = 0;


        /// <summary>
        /// 碰撞侧翻报警抓拍间隔
        /// </summary>
        [JsonProperty("collisionOverturnAlarmTakePhotoTimeInterval")]
        public int CollisionOverturnAlarmTakePhotoTimeInterval { get; set; } = 0;
    }


    /// <summary>
    /// Adds blind-spot settings and per-alarm capture channel mapping on top of every base setting;
    /// the member names keep the lower-case first letter so they match their JSON keys.
    /// </summary>
    public class JaltaRioAdasParamsModel : AdasParamsModel
    {
        /// <summary>
        /// 盲区监测系统报警阈值等级车速	
        /// 单位km/h，如果车速大于此速度，客户端根据设备是否支持抑制判断该报警报警是否抑制或真实。
        /// </summary>
        [JsonProperty("sLCLanesThresholdLevelSpeed")]
        public int sLCLanesThresholdLevelSpeed { get; set; } = 0;


        /// <summary>
        /// 盲区监测系统报录像前后时间	
        /// /秒，0-10秒前后各10秒视频，0皇上前后都没
        /// </summary>
        [JsonProperty("sLCLanesRecordTimeAfterBefore")]
        public int sLCLanesRecordTimeAfterBefore { get; set; } = 0;


        /// <summary>
        /// 盲区监测系统抓拍张数	
        /// 张，张数
        /// </summary>
        [JsonProperty("sLCLanesTakePhotoCount")]
        public int sLCLanesTakePhotoCount { get; set; } = 0;


        /// <summary>
        /// 盲区监测系统抓拍间隔	
        /// 每秒拍摄张数
        /// </summary>
        [JsonProperty("sLCLanesTakePhotoTimeInterval")]
        public int sLCLanesTakePhotoTimeInterval { get; set; } = 0;


        /// <summary>
        /// 盲区抓拍通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("bAAUMainStream")]
        public int bAAUMainStream { get; set; } = 0;


        /// <summary>
        /// 盲区抓拍通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("bAAUSubStream")]
        public int bAAUSubStream { get; set; } = 0;


        /// <summary>
        /// 盲区监测系统抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("bAAUCaptureChn")]
        public int bAAUCaptureChn { get; set; } = 0;


        /// <summary>
        /// 前方接近报警抓拍通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("fCLAAUMainStream")]
        public int fCLAAUMainStream { get; set; } = 0;


        /// <summary>
        /// 前方接近报警抓拍通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("fCLAAUSubStream")]
        public int fCLAAUSubStream { get; set; } = 0;


        /// <summary>
        /// 前方接近报警抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("fCLAAUCaptureChn")]
        public int fCLAAUCaptureChn { get; set; } = 0;


        /// <summary>
        /// 道路标线抓拍通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("lOAAUMainStream")]
        public int lOAAUMainStream { get; set; } = 0;


        /// <summary>
        /// 道路标线抓拍通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("lOAAUSubStream")]
        public int lOAAUSubStream { get; set; } = 0;


        /// <summary>
        /// 道路标线抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("lOAAUCaptureChn")]
        public int lOAAUCaptureChn { get; set; } = 0;


        /// <summary>
        /// 道路标志抓拍通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("fCAAUMainStream")]
        public int fCAAUMainStream { get; set; } = 0;

        /// <summary>
        /// 道路标志抓拍通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("fCAAUSubStream")]
        public int fCAAUSubStream { get; set; } = 0;

        /// <summary>
        /// 道路标志抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("fCAAUCaptureChn")]
        public int fCAAUCaptureChn { get; set; } = 0;

        /// <summary>
        /// 行人检举抓拍通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("pCAAUMainStream")]
        public int pCAAUMainStream { get; set; } = 0;

        /// <summary>
        /// 行人检举抓拍通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("pCAAUSubStream")]
        public int pCAAUSubStream { get; set; } = 0;

        /// <summary>
        /// 行人检举抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("pCAAUCaptureChn")]
        public int pCAAUCaptureChn { get; set; } = 0;

        /// <summary>
        /// 车辆驾驶人状态抓拍图像通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("vDTCMAAUMainStream")]
        public int vDTCMAAUMainStream { get; set; } = 0;

        /// <summary>
        /// 车辆驾驶人状态抓拍图像通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("vDTCMAAUSubStream")]
        public int vDTCMAAUSubStream { get; set; } = 0;

        /// <summary>
        /// 车辆驾驶人状态抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("vDTCMAAUCaptureChn")]
        public int vDTCMAAUCaptureChn { get; set; } = 0;

    }

    /// <summary>
    /// Does not derive from AdasParamsModel; it repeats a subset of its keys and adds channel
    /// mapping fields, so it cannot be assigned to SetAdasRequestModel.AdasParams and changes to
    /// the base class are not carried over here.
    /// </summary>
    public class HuNanAdasParamsModel
    {
        /// <summary>
        /// 报警判断阈值车速，单位km/h，默认80。
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; } = 0;

        /// <summary>
        /// 预警提示音音量
        /// 预警提示音音量0~15，数值越大表示音量越大。
        /// </summary>
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; } = 0;

        /// <summary>
        /// 主动抓拍策略
        /// 方案，1：定时触发；2：定距触发
        /// </summary>
        [JsonProperty("activeTakePhotoStrategy")]
        public int ActiveTakePhotoStrategy { get; set; } = 0;

        /// <summary>
        /// "主动抓拍时间间隔
        /// 单位：秒，定时触发方案生效，如果取值为0表示仅报警和事件触发抓拍，其他车载终端无效。"
        /// </summary>
        [JsonProperty("activeTakePhotoTimeInterval")]
        public int ActiveTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// "主动抓拍距离间隔
        /// 单位：米，定距触发方案生效，如果取值为0表示仅报警和事件触发抓拍，"
        /// </summary>
        [JsonProperty("activeTakePhotoDistance")]
        public int ActiveTakePhotoDistance { get; set; } = 0;

        /// <summary>
        /// "每次抓拍张数
        /// 实际拍照张数，每次拍摄张数"
        /// </summary>
        [JsonProperty("activeTakePhotoCountPerTimes")]
        public int ActiveTakePhotoCountPerTimes { get; set; } = 0;

        /// <summary>
        /// 每轮抓拍间隔
        /// </summary>
        [JsonProperty("activeTakePhotoPerTimeInterval")]
        public int ActiveTakePhotoPerTimeInterval { get; set; } = 0;

        /// <summary>
        /// 图像分辨率
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; } = 0;

        /// <summary>
        /// 视频分辨率
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; } = 0;

        /// <summary>
        /// 报警使能
        /// 1：ADAS报警可以触发后续动作 ；0：不触发
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public int AlarmEnabled { get; set; } = 0;

        /// <summary>
        /// 事件使能 1：ADAS事件可以触发后续动作 ；0：不触发
        /// </summary>
        [JsonProperty("eventEnabled")]
        public int EventEnabled { get; set; } = 0;

        /// <summary>
        /// 偏离报警报录像前后时间
        /// 秒，前后各10秒视频
        /// </summary>
        [JsonProperty("lanesOffsetAlarmRecordTimeAfterBefore")]
        public int LanesOffsetAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 偏离报警抓拍张数
        /// 张，张数
        /// </summary>
        [JsonProperty("lanesOffsetAlarmTakePhotoCount")]
        public int LanesOffsetAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 偏离报警抓拍间隔
        /// 每秒拍摄张数
        /// </summary>
        [JsonProperty("lanesOffsetAlarmTakePhotoTimeInterval")]
        public int LanesOffsetAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 前方碰撞下预警判断阈值时间
        /// 碰撞时间阈值
        /// </summary>
        [JsonProperty("fCollisionAlarmThresholdTime")]
        public int FCollisionAlarmThresholdTime { get; set; } = 0;

        /// <summary>
        /// 前方碰撞预警报录像前后时间
        /// 秒，前后各10秒视频
        /// </summary>
        [JsonProperty("fCollisionAlarmRecordTimeAfterBefore")]
        public int FCollisionAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 前方碰撞预警抓拍张数
        /// 张，张数
        /// </summary>
        [JsonProperty("fCollisionAlarmTakePhotoCount")]
        public int FCollisionAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 前方碰撞预警抓拍间隔
        /// 每秒拍摄张数
        /// </summary>
        [JsonProperty("fCollisionAlarmTakePhotoTimeInterval")]
        public int FCollisionAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 行人碰撞下预警判断阈值时间
        /// 碰撞时间阈值
        /// </summary>
        [JsonProperty("pCollisionAlarmThresholdTime")]
        public int PCollisionAlarmThresholdTime { get; set; } = 0;

        /// <summary>
        /// 行人碰撞预警判断阈值车速
        /// 单位km/h，如果车速小于此速度则无触发报警
        /// </summary>
        [JsonProperty("pCollisionAlarmEnabledThresholdSpeed")]
        public int PCollisionAlarmEnabledThresholdSpeed { get; set; } = 0;

        /// <summary>
        /// 行人碰撞预警报录像前后时间
        /// 秒，前后各10秒视频
        /// </summary>
        [JsonProperty("pCollisionAlarmRecordTimeAfterBefore")]
        public int PCollisionAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 行人碰撞预警抓拍张数
        /// 张，张数
        /// </summary>
        [JsonProperty("pCollisionAlarmTakePhotoCount")]
        public int PCollisionAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 行人碰撞预警抓拍间隔
        /// 每秒拍摄张数
        /// </summary>
        [JsonProperty("pCollisionAlarmTakePhotoTimeInterval")]
        public int PCollisionAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 车距监控预警报警触发下距离
        /// 没在本协议中查到描述
        /// </summary>
        [JsonProperty("vDMonitorAlarmThresholdDistance")]
        public int VDMonitorAlarmThresholdDistance { get; set; } = 0;

        /// <summary>
        /// 车距监控预警报录像前后时间
        /// 秒，前后各10秒视频
        /// </summary>
        [JsonProperty("vDTCMonitorAlarmRecordTimeAfterBefore")]
        public int VDTCMonitorAlarmRecordTimeAfterBefore { get; set; } = 0;

        /// <summary>
        /// 车距监控预警抓拍张数
        /// 张，张数
        /// </summary>
        [JsonProperty("vDTCMonitorAlarmTakePhotoCount")]
        public int VDTCMonitorAlarmTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 车距监控预警抓拍间隔
        /// 每秒拍摄张数
        /// </summary>
        [JsonProperty("vDTCMonitorAlarmTakePhotoTimeInterval")]
        public int VDTCMonitorAlarmTakePhotoTimeInterval { get; set; } = 0;

        /// <summary>
        /// 一次标识抓拍张数
        /// 抓拍张数	条
        /// </summary>
        [JsonProperty("laneMarkIDTakePhotoCount")]
        public int LaneMarkIDTakePhotoCount { get; set; } = 0;

        /// <summary>
        /// 标识抓拍时间间隔
        /// 时间间隔	分
        /// </summary>
        [JsonProperty("laneMarkIDTakePhotoTimeInterval")]
        public int LaneMarkIDTakePhotoTimeInterval { get; set; } = 0;


        /// <summary>
        /// 道路标线抓拍通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("lOAAUMainStream")]
        public int lOAAUMainStream { get; set; } = 0;


        /// <summary>
        /// 道路标线抓拍通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("lOAAUSubStream")]
        public int lOAAUSubStream { get; set; } = 0;


        /// <summary>
        /// 道路标线抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("lOAAUCaptureChn")]
        public int lOAAUCaptureChn { get; set; } = 0;


        /// <summary>
        /// 道路标志抓拍通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("fCAAUMainStream")]
        public int fCAAUMainStream { get; set; } = 0;


        /// <summary>
        /// 道路标志抓拍通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("fCAAUSubStream")]
        public int fCAAUSubStream { get; set; } = 0;


        /// <summary>
        /// 道路标志抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("fCAAUCaptureChn")]
        public int fCAAUCaptureChn { get; set; } = 0;


        /// <summary>
        /// 行人检举抓拍通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("pCAAUMainStream")]
        public int pCAAUMainStream { get; set; } = 0;


        /// <summary>
        /// 行人检举抓拍通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("pCAAUSubStream")]
        public int pCAAUSubStream { get; set; } = 0;


        /// <summary>
        /// 行人检举抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("pCAAUCaptureChn")]
        public int pCAAUCaptureChn { get; set; } = 0;


        /// <summary>
        /// 车辆驾驶人状态抓拍图像通道对应的主码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的主码流数据	
        /// </summary>
        [JsonProperty("vDTCMAAUMainStream")]
        public int vDTCMAAUMainStream { get; set; } = 0;


        /// <summary>
        /// 车辆驾驶人状态抓拍图像通道对应的子码流	
        /// 实际和标准参数的通道对应关系，看列表，各个通道对应的子码流数据	
        /// </summary>
        [JsonProperty("vDTCMAAUSubStream")]
        public int vDTCMAAUSubStream { get; set; } = 0;


        /// <summary>
        /// 车辆驾驶人状态抓拍图像采取通道个数	
        /// 根据终端能力确定当前报警需要抓几个通道的图像，1~4
        /// </summary>
        [JsonProperty("vDTCMAAUCaptureChn")]
        public int vDTCMAAUCaptureChn { get; set; } = 0;



    }
}
