/*
 * Defines Newtonsoft.Json data classes that fix the JSON shape of messages the client builds or
 * reads. They cover DSM alarm and capture parameter blocks and the wrappers that nest them under
 * one key, per-device command requests (frame capture, PTZ, passwords, locate interval, TPMS,
 * state subscription), patrol push and answer messages, and talk-back login, heartbeat and group
 * messages. None of the classes has logic: each property maps to the literal key in its
 * JsonProperty attribute, so renaming a C# property is harmless, but editing an attribute string
 * changes the wire format. Payloads nest from request to payload to parameter block, for example
 * SetDevPtzRequest under "parameters", SetPtzJsonModel, then SetPtzParamJsonModel under "data".
 * Wrappers and result classes that own a nested object or list create it in their constructor, so
 * a fresh instance does not serialize that member as null and callers can fill it in place.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Flat block of DSM settings, nested by SetGanDsmParamsModel under "ganDSMParams". Every field
    /// is a plain number with no range check, so whatever the caller sets is written as is. From
    /// pDriveAlarmThresholdLevelSpeed onward, the fields come in groups of four per alarm kind:
    /// threshold, record time, photo count and photo interval. Each group's keys are spelled one by
    /// one rather than by a shared pattern; for example "noWSBRecordTime" sits next to
    /// "overPassengerRecordTimeAfterBefore". When adding or editing a group, copy the key strings
    /// exactly, because the attribute text, not the C# name, is what goes on the wire.
    /// </summary>
    public class GanDsmParamsModel
    {
        //超速提示音判断时间阈值
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; }

        //报警提示音音量
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; }

        //主动抓拍策略
        [JsonProperty("activeTakePhotoStrategy")]
        public int ActiveTakePhotoStrategy { get; set; }

        //主动抓拍的时间间隔
        [JsonProperty("activeTakePhotoTimeInterval")]
        public int ActiveTakePhotoTimeInterval { get; set; }

        //主动抓拍的里程间隔
        [JsonProperty("activeTakePhotoDistance")]
        public int ActiveTakePhotoDistance { get; set; }

        //主动抓拍每次张数
        [JsonProperty("activeTakePhotoCountPerTimes")]
        public int ActiveTakePhotoCountPerTimes { get; set; }

        //主动抓拍每次多张之间的时间间隔
        [JsonProperty("activeTakePhotoPerTimeInterval")]
        public int ActiveTakePhotoPerTimeInterval { get; set; }

        //抓拍图片分辨率
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; }

        //录像分辨率
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; }

        /// <summary>
        /// Written under "alarmEnabled". This field is uint, like EventEnabled below, while every
        /// other field in this class is int. A negative number therefore cannot be stored here, and
        /// values up to 4294967295 fit. Keep the uint type in mind when copying values between this
        /// field and the int-typed AlarmEnabled of HuNanVehiMonitorParamsModel.
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public uint AlarmEnabled { get; set; }

        //事件使能
        [JsonProperty("eventEnabled")]
        public uint EventEnabled { get; set; }

        //疲劳驾驶吸烟检测时间单位：分钟
        [JsonProperty("smokingAlarmTimeInterval")]
        public int SmokingAlarmTimeInterval { get; set; }

        //疲劳驾驶接打电话判断时间
        [JsonProperty("phoneAlarmJudgeTimeInterval")]
        public int PhoneAlarmJudgeTimeInterval { get; set; }

        //疲劳驾驶相关报警阈值
        [JsonProperty("pDriveAlarmThresholdLevelSpeed")]
        public int PDriveAlarmThresholdLevelSpeed { get; set; }

        //疲劳驾驶报警前后时间
        [JsonProperty("pDriveAlarmRecordTimeAfterBefore")]
        public int PDriveAlarmRecordTimeAfterBefore { get; set; }

        //疲劳驾驶报警抓拍张数
        [JsonProperty("pDriveAlarmTakePhotoCount")]
        public int PDriveAlarmTakePhotoCount { get; set; }

        //疲劳驾驶报警抓拍时间间隔
        [JsonProperty("pDriveAlarmTakePhotoTimeInterval")]
        public int PDriveAlarmTakePhotoTimeInterval { get; set; }

        //接打电话相关报警阈值
        [JsonProperty("phoneAlarmThresholdLevelSpeed")]
        public int PhoneAlarmThresholdLevelSpeed { get; set; }

        //接打电话报警前后时间
        [JsonProperty("phoneAlarmRecordTimeAfterBefore")]
        public int PhoneAlarmRecordTimeAfterBefore { get; set; }

        //接打电话报警驾驶员面部抓拍张数
        [JsonProperty("phoneAlarmTakePhotoCountForDriverFace")]
        public int PhoneAlarmTakePhotoCountForDriverFace { get; set; }

        //接打电话报警驾驶员面部抓拍时间间隔
        [JsonProperty("phoneAlarmTakePhotoTimeIntervalForDriverFace")]
        public int PhoneAlarmTakePhotoTimeIntervalForDriverFace { get; set; }

        //吸烟异常相关报警阈值
        [JsonProperty("smokingAlarmThresholdLevelSpeed")]
        public int SmokingAlarmThresholdLevelSpeed { get; set; }

        //吸烟异常报警前后时间
        [JsonProperty("smokingAlarmRecordTimeAfterBefore")]
        public int SmokingAlarmRecordTimeAfterBefore { get; set; }

        //吸烟异常报警驾驶员面部抓拍张数
        [JsonProperty("smokingAlarmTakePhotoCountForDriverFace")]
        public int SmokingAlarmTakePhotoCountForDriverFace { get; set; }

        //吸烟异常报警驾驶员面部抓拍时间间隔
        [JsonProperty("smokingAlarmTakePhotoTimeIntervalForDriverFace")]
        public int SmokingAlarmTakePhotoTimeIntervalForDriverFace { get; set; }

        //驾驶员注意力不集中相关报警阈值
        [JsonProperty("absentMindeAlarmThresholdLevelSpeed")]
        public int AbsentMindeAlarmThresholdLevelSpeed { get; set; }

        //驾驶员注意力不集中报警前后时间
        [JsonProperty("absentMindeAlarmRecordTimeAfterBefore")]
        public int AbsentMindeAlarmRecordTimeAfterBefore { get; set; }

        //驾驶员注意力不集中报警抓拍张数
        [JsonProperty("absentMindeAlarmTakePhotoCount")]
        public int AbsentMindeAlarmTakePhotoCount { get; set; }

        //驾驶员注意力不集中报警抓拍时间间隔
        [JsonProperty("absentMindeAlarmTakePhotoTimeInterval")]
        public int AbsentMindeAlarmTakePhotoTimeInterval { get; set; }

        //驾驶异常相关报警阈值
        [JsonProperty("abnormalDriveThresholdLevelSpeed")]
        public int AbnormalDriveThresholdLevelSpeed { get; set; }

        //驾驶异常报警前后时间
        [JsonProperty("abnormalDriveRecordTime")]
        public int AbnormalDriveRecordTime { get; set; }

        //驾驶异常报警驾驶员面部抓拍张数
        [JsonProperty("abnormalDriveTakePhotoCount")]
        public int AbnormalDriveTakePhotoCount { get; set; }

        //驾驶异常报警驾驶员面部抓拍时间间隔
        [JsonProperty("abnormalDriveTakePhotoTimeInterval")]
        public int AbnormalDriveTakePhotoTimeInterval { get; set; }

        //未系安全带相关报警阈值
        [JsonProperty("noWSBThresholdLevelSpeed")]
        public int noWSBThresholdLevelSpeed { get; set; }

        //未系安全带报警前后时间
        [JsonProperty("noWSBRecordTime")]
        public int noWSBRecordTime { get; set; }

        //未系安全带报警驾驶员面部抓拍张数
        [JsonProperty("noWSBTakePhotoCount")]
        public int noWSBTakePhotoCount { get; set; }

        //未系安全带报警驾驶员面部抓拍时间间隔
        [JsonProperty("noWSBTakePhotoTimeInterval")]
        public int noWSBTakePhotoTimeInterval { get; set; }

        //未启动流媒体相关报警阈值
        [JsonProperty("unTSWThresholdLevelSpeed")]
        public int unTSWThresholdLevelSpeed { get; set; }

        //未启动流媒体报警前后时间
        [JsonProperty("unTSWRecordTime")]
        public int unTSWRecordTime { get; set; }

        //未启动流媒体报警驾驶员面部抓拍张数
        [JsonProperty("unTSWTakePhotoCount")]
        public int unTSWTakePhotoCount { get; set; }

        //未启动流媒体报警驾驶员面部抓拍时间间隔
        [JsonProperty("unTSWTakePhotoTimeInterval")]
        public int unTSWTakePhotoTimeInterval { get; set; }

        //摄像头遮蔽异常相关报警阈值
        [JsonProperty("cameraOcclusionAlarmThresholdLevelSpeed")]
        public int cameraOcclusionAlarmThresholdLevelSpeed { get; set; }

        //摄像头遮蔽异常报警前后时间
        [JsonProperty("shieldAlarmRecordTimeAfterBefore")]
        public int shieldAlarmRecordTimeAfterBefore { get; set; }

        //摄像头遮蔽异常报警驾驶员面部抓拍张数
        [JsonProperty("shieldAlarmTakePhotoCount")]
        public int shieldAlarmTakePhotoCount { get; set; }

        //摄像头遮蔽异常报警驾驶员面部抓拍时间间隔
        [JsonProperty("shieldAlarmTakePhotoTimeInterval")]
        public int shieldAlarmTakePhotoTimeInterval { get; set; }

        //红外阻断器故障相关报警阈值
        [JsonProperty("infraredblockfailureAlarmThresholdLevelSpeed")]
        public int infraredblockfailureAlarmThresholdLevelSpeed { get; set; }

        //红外阻断器故障报警前后时间
        [JsonProperty("infraredblockfailureAlarmRecordTime")]
        public int infraredblockfailureAlarmRecordTime { get; set; }

        //红外阻断器故障报警驾驶员面部抓拍张数
        [JsonProperty("infraredblockfailureAlarmTakePhotoCount")]
        public int infraredblockfailureAlarmTakePhotoCount { get; set; }

        //红外阻断器故障报警驾驶员面部抓拍时间间隔
        [JsonProperty("infraredblockfailureAlarmTakePhotoTimeInterval")]
        public int infraredblockfailureAlarmTakePhotoTimeInterval { get; set; }

        //超员相关报警阈值
        [JsonProperty("overPassengerLoadAlarmThresholdLevelSpeed")]
        public int overPassengerLoadAlarmThresholdLevelSpeed { get; set; }

        //超员报警前后时间
        [JsonProperty("overPassengerRecordTimeAfterBefore")]
        public int overPassengerRecordTimeAfterBefore { get; set; }

        //超员报警驾驶员面部抓拍张数
        [JsonProperty("overPassengerTakePhotoCount")]
        public int overPassengerTakePhotoCount { get; set; }

        //超员报警驾驶员面部抓拍时间间隔
        [JsonProperty("overPassengerTakePhotoTimeInterval")]
        public int overPassengerTakePhotoTimeInterval { get; set; }
    }
    /// <summary>
    /// Envelope whose only key is "yueDSMParams". Serializing it yields {"yueDSMParams":{…}}, with
    /// the inner object's own keys inside. The Ji, Gan and SiChuan wrappers below have the same
    /// shape, with a different key and inner type each.
    /// </summary>
    public class SetYueDsmParamsModel
    {
        /// <summary>
        /// Creates the inner block up front for two reasons. Callers can set DsmParams properties
        /// right after new without a null check. A wrapper serialized with no further setup also
        /// emits the inner object with its default values rather than "yueDSMParams": null.
        /// </summary>
        public SetYueDsmParamsModel()
        {
            // When deserializing JSON that lacks the "yueDSMParams" key, the property keeps this
            // instance instead of becoming null.
            DsmParams = new YueDsmParamsModel();
        }
        /// <summary>
        /// All four wrappers share the C# name DsmParams. Only this attribute string and the
        /// property type tell them apart in JSON.
        /// </summary>
        [JsonProperty("yueDSMParams")]
        public YueDsmParamsModel DsmParams { get; set; }
    }
    /// <summary>
    /// Same envelope pattern as SetYueDsmParamsModel, nesting a JiDsmParamsModel under
    /// "jiDSMParams".
    /// </summary>
    public class SetJiDsmParamsModel
    {
        /// <summary>
        /// Pre-creates the inner block, as the Yue wrapper does, so DsmParams is non-null on a
        /// fresh instance.
        /// </summary>
        public SetJiDsmParamsModel()
        {
            DsmParams = new JiDsmParamsModel();
        }
        /// <summary>
        /// The key is written verbatim, case included. Changing "jiDSMParams" to another casing
        /// changes what the serializer emits.
        /// </summary>
        [JsonProperty("jiDSMParams")]
        public JiDsmParamsModel DsmParams { get; set; }
    }
    /// <summary>
    /// Envelope for the Gan block defined at the top of this file, emitted as {"ganDSMParams":{…}}.
    /// </summary>
    public class SetGanDsmParamsModel
    {
        /// <summary>
        /// Runs before any caller code touches DsmParams, so settings can be assigned field by
        /// field after construction.
        /// </summary>
        public SetGanDsmParamsModel()
        {
            // Allocates the GanDsmParamsModel shown above, whose int and uint fields all start at
            // 0. A fresh wrapper therefore serializes every Gan setting as 0 until the caller
            // changes it.
            DsmParams = new GanDsmParamsModel();
        }
        /// <summary>
        /// Under default serializer settings, if a caller later assigns null here, the output
        /// becomes "ganDSMParams": null rather than omitting the key.
        /// </summary>
        [JsonProperty("ganDSMParams")]
        public GanDsmParamsModel DsmParams { get; set; }
    }
    /// <summary>
    /// The key here is "cyroBexDsm", which does not follow the "xxxDSMParams" pattern of the other
    /// wrappers. The mismatch is in the wire format and must be kept.
    /// </summary>
    public class SetSiChuanDsmParamsModel
    {
        /// <summary>
        /// Pre-creates the SiChuanDsmParamsModel, so DsmParams is non-null right after
        /// construction, as in the other three wrappers.
        /// </summary>
        public SetSiChuanDsmParamsModel()
        {
            // If incoming JSON has no "cyroBexDsm" key, this default instance stays in place
            // rather than null.
            DsmParams = new SiChuanDsmParamsModel();
        }
        [JsonProperty("cyroBexDsm")]
        public SiChuanDsmParamsModel DsmParams { get; set; }
    }
    //湖南远程视频巡检参数
    public class HuNanVehiMonitorParamsModel
    {
        /// <summary>
        /// 报警使能  0-关闭   1-相关报警上传  2-报警上传且抓拍
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public int AlarmEnabled { get; set; }

        /// <summary>
        /// 抓拍图片分辨率 
        ///0-CIF 
        /// 1-QCIF 
        /// 2-D1 
        /// 3-WCIF 
        /// 4-WQCIF 
        /// 5-WD1 
        /// 6-1080P 
        /// 7-720P 
        /// 8-960P
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; }
        /// <summary>
        ///  超员报警驾驶员面部抓拍张数 单位 张
        /// </summary>
        [JsonProperty("overPassengerTakePhotoCount")]
        public int OverPassengerTakePhotoCount { get; set; }

        /// <summary>
        /// 超员报警前后时间 单位 秒
        /// </summary>
        [JsonProperty("overPassengerRecordTimeAfterBefore")]
        public int OverPassengerRecordTimeAfterBefore { get; set; }
        /// <summary>
        /// 超员报警驾驶员面部抓拍时间间隔  单位 秒
        /// </summary>
        [JsonProperty("overPassengerTakePhotoTimeInterval")]
        public int OverPassengerTakePhotoTimeInterval { get; set; }
        /// <summary>
        /// 主码流  
        /// 遥控OPA AU 远程视频巡检使用
        /// </summary>
        [JsonProperty("oPAAUMainStream")]
        public int OpaauMainStream { get; set; }
        /// <summary>
        /// 子码流  
        /// 遥控OPA AU 远程视频巡检使用
        /// </summary>
        [JsonProperty("oPAAUSubStream")]
        public int OpaauSubStream { get; set; }
        /// <summary>
        /// 抓拍图像通道  
        /// 遥控OPA AU 远程视频抓拍使用
        /// </summary>
        [JsonProperty("oPAAUCaptureChn")]
        public int OpaauCaptureChn { get; set; }
    }
    /// <summary>
    /// 驾驶员比对参数设置json模型
    /// </summary>
    public class HuNanDriverComparisonParamsModel
    {
        /// <summary>
        /// 离线比对开关
        /// 有效值 0~1 单位：无
        /// ０：关　　１：开 
        /// </summary>
        [JsonProperty("offlineSwitch")]
        public int OfflineSwitch { get; set; }
        /// <summary>
        /// DSM驾驶员相似度阈值
        /// 有效值 0~100 单位：无
        /// </summary>
        [JsonProperty("dsmSimilarDegreeThreshold")]
        public int DsmSimilarDegreeThreshold { get; set; }
        /// <summary>
        /// 远程照片相似度阈值
        /// 有效值 0~100 单位：无
        /// </summary>
        [JsonProperty("teleSimilarDegreeThreshold")]
        public int TeleSimilarDegreeThreshold { get; set; }
        /// <summary>
        /// 比对结果不一致播放语音开关
        /// 有效值0~1
        /// 0-关
        /// 1-开
        /// </summary>
        [JsonProperty("audioPlayResultEnable")]
        public int AudioPlayResultEnable { get; set; }
    }
    /// <summary>
    /// 湖南驾驶员抓拍参数模型
    /// </summary>
    public class SetHuNanDriverSnapshotParamsModel
    {
        /// <summary>
        /// Allocates the snapshot block nested under "xiangDSParams". A fresh request serializes as
        /// {"xiangDSParams":{…}} with all thirteen fields present and set to 0.
        /// </summary>
        public SetHuNanDriverSnapshotParamsModel()
        {
            // Every field of HuNanDriverSnapshotParamsModel is an int. Until set, each enable
            // flag, minimum speed, keep time and interval is sent as 0 rather than left out.
            DriverSnapshot = new HuNanDriverSnapshotParamsModel();
        }
        /// <summary>
        /// 湖南驾驶员抓拍参数模型
        /// </summary>
        [JsonProperty("xiangDSParams")]
        public HuNanDriverSnapshotParamsModel DriverSnapshot { get; set; }
    }
    /// <summary>
    /// 湖南驾驶员抓拍参数模型
    /// </summary>
    public class HuNanDriverSnapshotParamsModel
    {
        /// <summary>
        /// ACC状态抓拍使能
        /// </summary>
        [JsonProperty("accSnapshotEnable")]
        public int AccSnapshotEnable { get; set; }

        /// <summary>
        /// ACC状态抓拍最小速度
        /// </summary>
        [JsonProperty("accSnapshotMinSpeed")]
        public int AccSnapshotMinSpeed { get; set; }

        /// <summary>
        /// ACC状态抓拍速度持续时间
        /// </summary>
        [JsonProperty("accSnapshotSpeedKeepTime")]
        public int AccSnapshotSpeedKeepTime { get; set; }

        /// <summary>
        /// 认证成功后回话抓拍使能
        /// </summary>
        [JsonProperty("cardSnapshotEnable")]
        public int CardSnapshotEnable { get; set; }

        /// <summary>
        /// 认证成功后回话抓拍最小速度
        /// </summary>
        [JsonProperty("cardSnapshotMinSpeed")]
        public int CardSnapshotMinSpeed { get; set; }

        /// <summary>
        /// 认证成功后回话抓拍速度持续时间
        /// </summary>
        [JsonProperty("cardSnapshotSpeedKeepTime")]
        public int CardSnapshotSpeedKeepTime { get; set; }

        /// <summary>
        /// 定时抓拍使能
        /// </summary>
        [JsonProperty("timeSnapshotEnable")]
        public int TimeSnapshotEnable { get; set; }

        /// <summary>
        /// 定时抓拍最小速度
        /// </summary>
        [JsonProperty("timeSnapshotMinSpeed")]
        public int TimeSnapshotMinSpeed { get; set; }

        /// <summary>
        /// 定时抓拍速度持续时间
        /// </summary>
        [JsonProperty("timeSnapshotSpeedKeepTime")]
        public int TimeSnapshotSpeedKeepTime { get; set; }

        /// <summary>
        /// 定时抓拍间隔
        /// </summary>
        [JsonProperty("timeSnapshotInterval")]
        public int TimeSnapshotInterval { get; set; }

        /// <summary>
        /// 主驾驶离开相关抓拍使能
        /// </summary>
        [JsonProperty("leaveBackSnapshotEnable")]
        public int LeaveBackSnapshotEnable { get; set; }

        /// <summary>
        /// 主驾驶离开相关抓拍最小速度
        /// </summary>
        [JsonProperty("leaveBackSnapshotMinSpeed")]
        public int LeaveBackSnapshotMinSpeed { get; set; }

        /// <summary>
        /// 主驾驶离开相关抓拍速度持续时间
        /// </summary>
        [JsonProperty("leaveBackSnapshotSpeedKeepTime")]
        public int LeaveBackSnapshotSpeedKeepTime { get; set; }
    }
    /// <summary>
    /// 获取音视频截图任务
    /// </summary>
    public class SetGetVideoFrameTaskRequest : RequestBaseModel
    {
        /// <summary>
        /// 目标车辆id
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 时间戳数量
        /// 单次截图数量不能大于20
        /// </summary>
        [JsonProperty("timestampCount")]
        public uint TaskCount { get; set; }

        /// <summary>
        /// 每个终端唯一的请求Id
        /// </summary>
        [JsonProperty("uniqueCode")]
        public string TaskId { get; set; }

        /// <summary>
        /// URL前缀, 拼接在每个url的头部，作为通知
        /// </summary>
        [JsonProperty("urlPrefix")]
        public string UrlPrefix { get; set; }

        /// <summary>
        /// 截图任务
        /// </summary>
        [JsonProperty("taskContent")]
        public string TaskContent { get; set; }
    }
    /// <summary>
    /// 透传消息数据模型
    /// </summary>
    public class SetDevPtzRequest : RequestBaseModel
    {
        /// <summary>
        /// 目标车辆id集合
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 云台的请求参数
        /// </summary>
        [JsonProperty("parameters")]
        public SetPtzJsonModel PtzParams { get; set; }
    }
    /// <summary>
    /// Middle layer of a PTZ command. SetDevPtzRequest puts this object under "parameters", and it
    /// puts SetPtzParamJsonModel under "data", giving
    /// {"parameters":{"controlCode":…,"logicalChannel":…,"data":{…}}}. Unlike the DSM wrappers,
    /// this class has no constructor. PtzParams is therefore null until assigned and, with default
    /// serializer settings, is written as "data": null.
    /// </summary>
    public class SetPtzJsonModel
    {
        /// <summary>
        /// 云台的控制指令
        /// </summary>
        [JsonProperty("controlCode")]
        public int CtrlCode { get; set; }

        /// <summary>
        /// 逻辑通道
        /// </summary>
        [JsonProperty("logicalChannel")]
        public int Channel { get; set; }

        /// <summary>
        /// 云台的控制参数
        /// </summary>
        [JsonProperty("data")]
        public SetPtzParamJsonModel PtzParams { get; set; }
    }
    /// <summary>
    /// Seven int fields, all written on every command. With default serializer settings an unset
    /// field goes out as 0, so the JSON cannot tell a field that was never set from an explicit 0.
    /// Which fields a given controlCode uses is not defined in this class.
    /// </summary>
    public class SetPtzParamJsonModel
    {
        /// <summary>
        /// 方向
        /// </summary>
        [JsonProperty("direction")]
        public int Direction { get; set; }

        /// <summary>
        /// 速度
        /// </summary>
        [JsonProperty("speed")]
        public int Speed { get; set; }

        /// <summary>
        /// 焦距
        /// </summary>
        [JsonProperty("focus")]
        public int Focus { get; set; }

        /// <summary>
        /// 光圈模式
        /// </summary>
        [JsonProperty("apertureMode")]
        public int ApertureMode { get; set; }

        /// <summary>
        /// 停止雨刷
        /// </summary>
        [JsonProperty("stopWipers")]
        public int StopWipers { get; set; }

        /// <summary>
        /// 补偿
        /// </summary>
        [JsonProperty("compensate")]
        public int Compensate { get; set; }

        /// <summary>
        /// 放大倍数
        /// </summary>
        [JsonProperty("zoom")]
        public int Zoom { get; set; }
    }
    /// <summary>
    /// Carries the same "devIdnos" and "dataInfo" keys as SetDynamicPwdRequest and
    /// SetLocateIntervalRequest; only the payload type differs. Here the payload is DataInfoModel,
    /// which adds "password" and "number" to the shared setType, type and serialNumber keys.
    /// DataInfo has no default, so it is null unless the caller assigns it. DevIds is a single
    /// string, and how several ids are joined into it is decided by the caller.
    /// </summary>
    public class SetPwdRequest : RequestBaseModel
    {
        /// <summary>
        /// 目标车辆id集合
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 查询消息数据
        /// </summary>
        [JsonProperty("dataInfo")]
        public DataInfoModel DataInfo { get; set; }
    }
    /// <summary>
    /// The payload is DynamicDataInfoModel. It shares the "setType", "type" and "serialNumber" keys
    /// with DataInfoModel, but the meaning of "type" differs between the two, per their comments.
    /// Value 1 turns the dynamic password feature off here, whereas in DataInfoModel it turns
    /// unlocking on. Picking the wrong payload class sends the same number with a different effect.
    /// </summary>
    public class SetDynamicPwdRequest : RequestBaseModel
    {
        /// <summary>
        /// 目标车辆id集合
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 指令数据
        /// </summary>
        [JsonProperty("dataInfo")]
        public DynamicDataInfoModel DataInfo { get; set; }
    }
    /// <summary>
    /// 定位上报间隔设置JSON请求体
    /// </summary> 
    public class SetLocateIntervalRequest : RequestBaseModel
    {
        /// <summary>
        /// 目标车辆id集合
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 指令数据
        /// </summary>
        [JsonProperty("dataInfo")]
        public SetLocateIntervalDataInfoModel DataInfo { get; set; }
    }
    /// <summary>
    /// 设置动态口令
    /// </summary>
    public class DynamicDataInfoModel 
    {
        /// <summary>
        /// 设置类型：1-写请求
        /// </summary>
        [JsonProperty("setType")]
        public int SetType { get; set; }

        /// <summary>
        /// 1:关闭动态口令功能
        /// 2:开启点击获取功能
        /// 3:开启定时获取功能,时间间隔为1分钟，通过sn，下发动态密码。
        /// 4:开启定时获取 ,时间间隔为30分钟，通过sn，下发动态密码
        /// </summary>
        [JsonProperty("type")]
        public int OperType { get; set; }

        /// <summary>
        /// 该动态口令下发时需要的SN（注：SN相同，对应的动态口令都相同
        /// </summary>
        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }
    }
    /// <summary>
    /// 设置远程锁车(type：1设置/2取设置)
    /// 设置毒驾动态口令(type：1设置/2取设置)
    /// </summary>
    public class DataInfoModel 
    {
        /// <summary>
        /// 设置类型：1-写请求
        /// </summary>
        [JsonProperty("setType")]
        public int SetType { get; set; }

        /// <summary>
        /// 1:开启解锁功能
        /// 2:关闭解锁功能
        /// 3:开启点击获取功能
        /// </summary>
        [JsonProperty("type")]
        public int OperType { get; set; }

        /// <summary>
        /// 该动态口令下发时需要的SN（注：SN相同，对应的动态口令都相同
        /// </summary>
        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// 通信口令
        /// </summary>
        [JsonProperty("password")]
        public string Pwd { get; set; }

        /// <summary>
        /// 毒驾语音提醒播放次数
        /// </summary>
        [JsonProperty("number")]
        public int Number { get; set; }
    }
    /// <summary>
    /// 定位上报间隔设置参数
    /// </summary>
    public class SetLocateIntervalDataInfoModel
    {
        /// <summary>
        /// 设置类型：1-写请求
        /// </summary>
        [JsonProperty("setType")]
        public int SetType { get; set; }

        /// <summary>
        /// 该动态口令下发时需要的SN（注：SN相同，对应的动态口令都相同
        /// </summary>
        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// 间隔的时间
        /// </summary>
        [JsonProperty("interval")]
        public int Interval { get; set; }
    }
    /// <summary>
    /// 设置TPMS报警门限
    /// </summary>
    public class SetTmpsRequestModel : RequestBaseModel
    {
        /// <summary>
        /// 目标车辆id集合
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 参数集合
        /// </summary>
        [JsonProperty("parameters")]
        public TpmsParamsModel TpmsParams { get; set; }
    }

    /// <summary>
    /// Tpms参数集合
    /// </summary>
    public class TpmsParamsModel
    {
        /// <summary>
        /// 规格
        /// </summary>
        [JsonProperty("spec")]
        public string Spec { get; set; }

        /// <summary>
        /// 设备传回的状态值单位 设置值有：0-bar; 1-PSI; 2=kpa;
        /// </summary>
        [JsonProperty("unit")]
        public int Unit { get; set; }

        /// <summary>
        /// 胎压标准值 范围： 10-250
        /// </summary>
        [JsonProperty("normalValue")]
        public int NormalValue { get; set; }

        /// <summary>
        /// 胎压不平衡报警门限 范围：0-255
        /// </summary>
        [JsonProperty("unbalanceThreshold")]
        public int UnbalanceThreshold { get; set; }

        /// <summary>
        /// 慢性漏气报警门限
        /// </summary>
        [JsonProperty("slowEscapesThreshold")]
        public int SlowEscapesThreshold { get; set; }

        /// <summary>
        /// 低气压报警门限
        /// </summary>
        [JsonProperty("lowPressureThreshold")]
        public int LowPressureThreshold { get; set; }

        /// <summary>
        /// 高压报警值
        /// </summary>
        [JsonProperty("highPressureThreshold")]
        public int HighPressureThreshold { get; set; }

        /// <summary>
        /// 高温报警值
        /// </summary>
        [JsonProperty("highTemperatureThreshold")]
        public int HighTemperatureThreshold { get; set; }

        /// <summary>
        /// 低电压报警值
        /// </summary>
        [JsonProperty("voltageThreshold")]
        public int VoltageThreshold { get; set; }

        /// <summary>
        /// 定时上报的间隔时间
        /// </summary>
        [JsonProperty("regularReportingTimeInterval")]
        public int RegularReportingTimeInterval { get; set; }
    }

    /// <summary>
    /// Adds a device id string and an int "flag" to the RequestBaseModel fields. This class defines
    /// no named values for flag, so any int is serialized as given.
    /// </summary>
    public class SubscribeVehicleStateRequestModel : RequestBaseModel
    {
        /// <summary>
        /// 目标车辆id集合
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        /// 实时指令
        /// </summary>
        [JsonProperty("flag")]
        public int Flag { get; set; }
    }
    /// <summary>
    /// Flat message that does not derive from RequestBaseModel, so it carries only the keys listed
    /// here. Crc32 is tied to InfoContent by the rule in its comment, yet nothing in this class
    /// computes or checks it. Any code that changes InfoContent after setting Crc32 must set the
    /// checksum again itself. InfoId and Crc32 are uint, so negative values cannot be held.
    /// </summary>
    public class SuperiorPatrolPushModel
    {
        /// <summary>
        /// 透传指令（标记为“SuperiorPatrol”)
        /// </summary>
        [JsonProperty("platCmd")]
        public string Cmd { get; set; }

        /// <summary>
        /// 校验码（用于验证指令的完整性。
        /// )
        /// 指令Content字段中infoContent的CRC32计
        /// 算结果（十六进制
        /// ）。生成方式为：利用infoContent的整个内容
        /// 计算得到CRC32校验码
        /// </summary>
        [JsonProperty("crc32")]
        public uint Crc32 { get; set; }

        /// <summary>
        /// 链接信息标题类型
        /// </summary>
        [JsonProperty("type")]
        public int TitleType { get; set; }

        /// <summary>
        /// 对象类型
        /// </summary>
        [JsonProperty("objectType")]
        public int ObjectType { get; set; }

        /// <summary>
        /// 对象id
        /// </summary>
        [JsonProperty("objectId")]
        public string ObjectId { get; set; }

        /// <summary>
        /// 限制执行时间
        /// </summary>
        [JsonProperty("timeLimit")]
        public int TimeLimit { get; set; }

        /// <summary>
        /// 消息Id:平台产生并缓存消息
        /// </summary>
        [JsonProperty("infoId")]
        public uint InfoId { get; set; }

        /// <summary>
        /// 具体内容：标题+正文
        /// </summary>
        [JsonProperty("infoContent")]
        public string InfoContent { get; set; }
    }
    /// <summary>
    /// Holds only the answer text, the person and the phone number. This class itself has no field
    /// linking an answer to a SuperiorPatrolPushModel's infoId. Any such link comes from the
    /// RequestBaseModel fields it inherits.
    /// </summary>
    public class SuperiorPatrolRequest : RequestBaseModel
    {
        /// <summary>
        /// 具体内容 
        /// </summary>
        [JsonProperty("answerContent")]
        public string AnswerContent { get; set; }
        /// <summary>
        /// 应答人
        /// </summary>
        [JsonProperty("answerPerson")]
        public string AnswerPerson { get; set; }

        /// <summary>
        /// 应答电话
        /// </summary>
        [JsonProperty("answerTel")]
        public string AnswerTel { get; set; }
    }
    /// <summary>
    /// Extends the talk-back request base with three login keys. Reconnect and Compress are plain
    /// ints, so a code outside the values listed in their comments is serialized unchanged, with
    /// nothing here rejecting it.
    /// </summary>
    public class TalkBackLoginModel : TalkBackRequestBaseModel
    {
        /// <summary>
        /// 版本号
        /// </summary>
        [JsonProperty("version")]
        public string Version { get; set; }

        /// <summary>
        /// 是否为异常情况掉线后的重连，1：异常，0：正常登陆
        /// </summary>
        [JsonProperty("reconnect")]
        public int Reconnect { get; set; }

        /// <summary>
        /// 音视频数据压缩方式，1：speex，2：pcm，3：ogg
        /// </summary>
        [JsonProperty("compress")]
        public int Compress { get; set; }
    }
    /// <summary>
    /// 登陆回答
    /// 成功失败返回文本
    /// </summary>
    public class TalkBackResultModel
    {
        /// <summary>
        /// 消息序列号
        /// </summary>
        [JsonProperty("replyid")]
        public int Replyid { get; set; }

        /// <summary>
        /// 处理结果
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        /// <summary>
        /// 处理结果说明
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }
    }
    /// <summary>
    /// 组信息
    /// </summary>
    public class TalkBackGroupResultModel
    {
        /// <summary>
        /// 消息序列号
        /// </summary>
        [JsonProperty("replyid")]
        public int Replyid { get; set; }

        /// <summary>
        /// 处理结果
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        /// <summary>
        /// 处理结果说明
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// 通话组自增ID唯一标识
        /// </summary>
        [JsonProperty("intercomid")]
        public int Intercomid { get; set; }

        /// <summary>
        /// 当前呼入操作的终端设备id
        /// </summary>
        [JsonProperty("intercomdev")]
        public string Intercomdev { get; set; }

        /// <summary>
        /// 0未屏蔽，1屏蔽
        /// </summary>
        [JsonProperty("devmutestatus")]
        public string Devmutestatus { get; set; }

        /// <summary>
        /// Json Content
        /// </summary>
        [JsonProperty("data")]
        public List<GroupInfo> Data { get; set; }

        /// <summary>
        /// Starts Data as an empty list. Code reading a group result can iterate it even when the
        /// response has no "data" key. Under default serializer settings, an explicit "data": null
        /// in the response still replaces the list with null.
        /// </summary>
        public TalkBackGroupResultModel()
        {
            // The list holds GroupInfo entries, each carrying a group id, a group name and one
            // devidnos string for the members.
            Data = new List<GroupInfo>();
        }
    }

    public class GroupInfo
    {
        /// <summary>
        /// 组内终端设备ids
        /// </summary>
        [JsonProperty("devidnos")]
        public string Devidnos { get; set; }

        /// <summary>
        /// 通话组自增ID
        /// </summary>
        [JsonProperty("groupid")]
        public int Groupid { get; set; }

        /// <summary>
        /// 组名
        /// </summary>
        [JsonProperty("groupname")]
        public string Groupname { get; set; }
    }
    /// <summary>
    /// 心跳请求
    /// </summary>
    public class HeartBeatRequestModel : TalkBackRequestBaseModel { }
    /// <summary>
    /// 心跳回复
    /// </summary>
    public class HeartBeatResultModel : TalkBackResultModel { }
    /// <summary>
    /// 登出
    /// </summary>
    public class TalkBackLogoutModel : TalkBackRequestBaseModel { }

    /// <summary>
    /// 创建新组
    /// </summary>
    public class TalkBackCreateGroupModel : TalkBackRequestBaseModel
    {
        /// <summary>
        /// 话务组名
        /// </summary>
        [JsonProperty("groupname")]
        public string Groupname { get; set; }

        /// <summary>
        /// 话务组成员
        /// </summary>
        [JsonProperty("devidnos")]
        public string Devidnos { get; set; }
    }
    /// <summary>
    /// 创建新组返回 Entity
    /// </summary>
    public class CreateGroupResultModel : TalkBackResultModel
    {
        /// <summary>
        /// Adds a nested object to the replyid, status and message keys inherited from
        /// TalkBackResultModel. A reply therefore reads like
        /// {"replyid":3,"status":0,"message":"…","data":{"groupid":12}}, with the new group id at
        /// data.groupid. The property name is lowercase, unlike the other C# properties in this
        /// file, but only the attribute string matters on the wire.
        /// </summary>
        [JsonProperty("data")]
        public CreateGroupId data { get; set; }

        /// <summary>
        /// Ensures data is non-null after construction, so reading data.Groupid on a reply without
        /// "data" yields 0 instead of throwing.
        /// </summary>
        public CreateGroupResultModel()
        {
            // Because of this allocation, a missing "groupid" and a real group id of 0 look the
            // same to the caller.
            this.data = new CreateGroupId();
        }
    }
    /// <summary>
    /// 创建新组返回的组Id
    /// </summary>
    public class CreateGroupId
    {
        /// <summary>
        /// Plain int defaulting to 0 when the reply omits "groupid".
        /// </summary>
        [JsonProperty("groupid")]
        public int Groupid { get; set; }
    }
    /// <summary>
    /// GetGroupsInfo
    /// </summary>
    public class GetGroupInfo : TalkBackRequestBaseModel { }

    /// <summary>
    /// 删除新组
    /// </summary>
    public class DeleteGroupModel : TalkBackRequestBaseModel
    {
        /// <summary>
        /// 添加群组成员交互群ID
        /// </summary>
        [JsonProperty("group")]
        public List<GroupsModel> Group { get; set; }

        /// <summary>
        /// Pre-creates the Group list so callers can Add GroupsModel entries straight after
        /// construction. If none are added, the request is sent with "group": [].
        /// </summary>
        public DeleteGroupModel()
        {
            // Each entry is a GroupsModel, serialized as {"id":…,"name":…}.
            Group = new List<GroupsModel>();
        }
    }
    /// <summary>
    /// 删除结果
    /// </summary>
    public class DeleteGroupResultModel : TalkBackResultModel
    {
        /// <summary>
        /// Json Content
        /// </summary>
        [JsonProperty("data")]
        public List<DeleteGroupItemModel> Data { get; set; }

        /// <summary>
        /// Starts Data empty, so a delete reply without "data" gives a zero-length list rather than
        /// null.
        /// </summary>
        public DeleteGroupResultModel()
        {
            // Holds one DeleteGroupItemModel per group in the reply. For example,
            // "data":[{"id":5,"result":0},{"id":7,"result":1}] yields two items: group 5 has
            // result 0, meaning success, and group 7 has result 1, meaning failure, per the result
            // comment.
            Data = new List<DeleteGroupItemModel>();
        }
    }

    /// <summary>
    /// Element type of DeleteGroupModel.Group. It is a plain pair with no constructor, so Name is
    /// null until set.
    /// </summary>
    public class GroupsModel
    {
        /// <summary>
        /// 添加入群组终端设备的id
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// Sent under "name". With default serializer settings, an unset name is written as "name":
        /// null rather than omitted.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Element type of DeleteGroupResultModel.Data. Both fields are int and default to 0 when a key
    /// is missing, so a missing "result" reads the same as success.
    /// </summary>
    public class DeleteGroupItemModel
    {
        /// <summary>
        /// 群组Id
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// 结果0成功 1失败
        /// </summary>
        [JsonProperty("result")]
        public int Result { get; set; }
    }

    /// <summary>
    /// 修改话务组
    /// </summary>
    public class ModifygroupModel : TalkBackRequestBaseModel
    {
        /// <summary>
        /// 话务组名
        /// </summary>
        [JsonProperty("groupname")]
        public string Groupname { get; set; }

        /// <summary>
        /// 话务组Id
        /// </summary>
        [JsonProperty("groupid")]
        public int Groupid { get; set; }

        /// <summary>
        /// 操作类型 0↝添加 1↝删除
        /// </summary>
        [JsonProperty("opertype")]
        public int Opertype { get; set; }

        /// <summary>
        /// 操作的终端id
        /// </summary>
        [JsonProperty("devidnos")]
        public string Devidnos { get; set; }
    }
}
