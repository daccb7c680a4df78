/*
 * Plain data classes that Newtonsoft.Json maps to and from a terminal parameter document.
 * JtParamsModel is the root, and each of its properties holds one section under its own JSON key,
 * such as the 808 settings, alarm shielding, channel definitions and details, stream properties,
 * sleep and wake-up, and special alarm recording. Sections nest further; for example,
 * SleepAndWakeUpModel holds a WakeUpPlanModel with a PlanDay and a list of PlanTime entries. No
 * class holds logic, validation or shared state. The JsonProperty key sets each wire name, so
 * renaming a C# property keeps the format while editing a key string changes it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Root object. A payload that carries only some sections leaves the other sections null after
    /// deserialization, so callers must check each section for null before reading into it.
    /// </summary>
    public class JtParamsModel
    {
        //终端参数
        [JsonProperty("808Param")]
        public Jt808ParamModel Jt808ParamSetting { get; set; }
        /// <summary>
        /// 报警屏蔽
        /// </summary>
        [JsonProperty("alarmShieldSettings")]
        public AlarmShieldSettingsModel AlarmShieldSetting { get; set; }
        /// <summary>
        /// 视频分析参数
        /// </summary>
        [JsonProperty("alarmVideoAnalyze")]
        public AlarmVideoAnalyzeModel AlarmVideoAnalyze { get; set; }
        /// <summary>
        /// 音视频参数
        /// 
        /// 音视频参数的请求的JSON不一样
        /// </summary>
        [JsonProperty("avChannelDefine")]
        public AvChannelDefineModel AvChannelDefine { get; set; }
        /// <summary>
        /// 音视频参数
        /// 
        /// 音视频参数的请求的JSON不一样
        /// </summary>
        [JsonProperty("avChannelDetails")]
        public AvChannelDetailsModel AvChannelDetail { get; set; }
        /// <summary>
        /// 音视频属性
        /// </summary>
        [JsonProperty("avProperties")]
        public AvPropertiesModel AvProperties { get; set; }
        /// <summary>
        /// 休眠/唤醒
        /// </summary>
        [JsonProperty("sleepAndWakeUp")]
        public SleepAndWakeUpModel SleepAndWakeUp { get; set; }
        /// <summary>
        /// 特殊报警录像参数
        /// </summary>
        [JsonProperty("specialAlarmRecordingParameters")]
        public SpecialAlarmRecordingParametersModel SpecialAlarmRecordParams { get; set; }
    }

    /// <summary>
    /// Flat set of terminal settings under the "808Param" key, mixing numeric limits, intervals,
    /// addresses and phone numbers. Unsigned fields take 0 to 4294967295 and int fields may be
    /// negative. Neither range is narrowed here, so any check belongs to the code that fills or
    /// sends the object.
    /// </summary>
    public class Jt808ParamModel
    {
        /// <summary>
        /// AlarmMask and the uint masks after it are carried as whole 32-bit numbers; the model
        /// neither splits them into bits nor names any bit.
        /// </summary>
        [JsonProperty("alarmMask")]
        public uint AlarmMask { get; set; }

        [JsonProperty("alarmSmsMask")]
        public uint AlarmSmsMask { get; set; }

        [JsonProperty("alarmSnapshotMask")]
        public uint AlarmSnapshotMask { get; set; }

        /// <summary>
        /// The initializer sets the same 0 a uint gets by default, so a payload without this key
        /// leaves the value at 0 either way.
        /// </summary>
        [JsonProperty("alarmSnapshotStorageMask")]
        public uint AlarmSnapshotStorageMask { get; set; } = 0;

        /// <summary>
        /// The main, backup and slave APN groups are three parallel sets of strings. Each set is
        /// independent of the others, and each string is null when its key is absent on read.
        /// </summary>
        [JsonProperty("apn")]
        public string Apn { get; set; }

        [JsonProperty("apnPassword")]
        public string ApnPassword { get; set; }

        [JsonProperty("apnUser")]
        public string ApnUser { get; set; }

        [JsonProperty("backupApn")]
        public string BackupApn { get; set; }

        [JsonProperty("backupApnPassword")]
        public string BackupApnPassword { get; set; }

        [JsonProperty("backupApnUser")]
        public string BackupApnUser { get; set; }

        [JsonProperty("backupServerAddress")]
        public string BackupServerAddress { get; set; }

        [JsonProperty("slaveApn")]
        public string SlaveApn { get; set; }

        [JsonProperty("slaveApnUser")]
        public string SlaveApnUser { get; set; }

        [JsonProperty("slaveApnPassword")]
        public string SlaveApnPassword { get; set; }

        [JsonProperty("slaveServerAddress")]
        public string SlaveServerAddress { get; set; }

        /// <summary>
        /// The C# names differ from the keys here: rtcICServerAddress, rtcICServerTcpPort,
        /// rtcICServerUdpPort and rtcICBackupServerAddr are what appear in the JSON, so searching a
        /// payload by property name will not find them.
        /// </summary>
        [JsonProperty("rtcICServerAddress")]
        public string TransportIcCardMainServerAddr { get; set; }

        /// <summary>
        /// Ports are plain ints, so 0 or values outside the port range, such as 70000, pass through
        /// unchanged.
        /// </summary>
        [JsonProperty("rtcICServerTcpPort")]
        public int TransportIcCardMainServerTcpPort { get; set; }

        [JsonProperty("rtcICServerUdpPort")]
        public int TransportIcCardMainServerUdpPort { get; set; }

        [JsonProperty("rtcICBackupServerAddr")]
        public string TransportIcCardBackupServerAddr { get; set; }

        [JsonProperty("fileServerAddress")]
        public string FileServerAddress { get; set; }
        /// <summary>
        /// 备用文件服务器(上传、下载)对应的URL
        /// </summary>
        [JsonProperty("backupFileServerAddress")]
        public string BackupFileServerAddress { get; set; }
        /// <summary>
        /// 亮度(0--255)
        /// </summary>
        [JsonProperty("brightness")]
        public int Brightness { get; set; }

        /// <summary>
        /// Chroma, saturation and contrast are ints with no range stated. The documented 0 to 255
        /// for brightness is not enforced by its int type either.
        /// </summary>
        [JsonProperty("chroma")]
        public int Chroma { get; set; }

        [JsonProperty("saturation")]
        public int Saturation { get; set; }

        [JsonProperty("contrast")]
        public int Contrast { get; set; }

        /// <summary>
        /// Kept as a raw string; this class neither parses nor checks its content.
        /// </summary>
        [JsonProperty("illegalDriving")]
        public string IllegalDriving { get; set; }

        [JsonProperty("devicePickUpStrategy")]
        public int DevicePickUpStrategy { get; set; }

        /// <summary>
        /// Distance and interval fields come in matching uint pairs for the default, emergency,
        /// not-logged-in and sleep cases. Which pair a terminal uses is not decided in this model.
        /// </summary>
        [JsonProperty("distanceDefault")]
        public uint DistanceDefault { get; set; }

        [JsonProperty("distanceWhenEmergence")]
        public uint DistanceWhenEmergence { get; set; }

        [JsonProperty("distanceWhenNotLoggedIn")]
        public uint DistanceWhenNotLoggedIn { get; set; }

        [JsonProperty("distanceWhenSleep")]
        public uint DistanceWhenSleep { get; set; }

        [JsonProperty("fenceRadius")]
        public uint FenceRadius { get; set; }

        [JsonProperty("heartBeat")]
        public uint HeartBeat { get; set; }

        [JsonProperty("imageOrVideoQuality")]
        public uint ImageOrVideoQuality { get; set; }

        [JsonProperty("inflectionPointAnglur")]
        public uint InflectionPointAnglur { get; set; }

        [JsonProperty("intervalDefault")]
        public uint IntervalDefault { get; set; }

        [JsonProperty("intervalWhenEmergence")]
        public uint IntervalWhenEmergence { get; set; }

        [JsonProperty("intervalWhenNotLoggedIn")]
        public uint IntervalWhenNotLoggedIn { get; set; }

        [JsonProperty("intervalWhenSleep")]
        public uint IntervalWhenSleep { get; set; }

        [JsonProperty("keyMask")]
        public uint KeyMask { get; set; }

        [JsonProperty("locationReportingBasis")]
        public uint LocationReportingBasis { get; set; }

        [JsonProperty("locationReportingStrategy")]
        public int LocationReportingStrategy { get; set; }

        [JsonProperty("maxContinousDrivingTime")]
        public uint MaxContinousDrivingTime { get; set; }

        [JsonProperty("maxDrivingTime")]
        public uint MaxDrivingTime { get; set; }

        [JsonProperty("maxParkingTime")]
        public uint MaxParkingTime { get; set; }

        /// <summary>
        /// FullLoad, OverLoad and SeriousLoad are three separate uint levels; nothing here orders
        /// them against each other or checks that one is larger.
        /// </summary>
        [JsonProperty("fullload")]
        public uint FullLoad { get; set; }

        [JsonProperty("overLoad")]
        public uint OverLoad { get; set; }

        [JsonProperty("seriousLoad")]
        public uint SeriousLoad { get; set; }

        [JsonProperty("maxSpeed")]
        public uint MaxSpeed { get; set; }

        [JsonProperty("maxTalkLengthPerMonth")]
        public uint MaxTalkLengthPerMonth { get; set; }

        [JsonProperty("maxTalkLengthPerTime")]
        public uint MaxTalkLengthPerTime { get; set; }

        [JsonProperty("minRestTime")]
        public uint MinRestTime { get; set; }

        /// <summary>
        /// 超速预警差值(偏离最大限额的比例)
        /// </summary>
        [JsonProperty("overSpeedWarnningDeviations")]
        public uint OverSpeedWarnningDeviations { get; set; }
        /// <summary>
        /// 疲劳驾驶预警差值(偏离最大限额的比例)
        /// </summary>
        [JsonProperty("fatigueDrivingWarnningDeviations")]
        public uint FatigueDrivingWarnningDeviations { get; set; }

        /// <summary>
        /// CollisionAlarmParamSet and RollAlarmParamSet keep their value as one uint each, with no
        /// parts split out.
        /// </summary>
        [JsonProperty("collisionAlarmParamSet")]
        public uint CollisionAlarmParamSet { get; set; }

        [JsonProperty("rollAlarmParamSet")]
        public uint RollAlarmParamSet { get; set; }

        [JsonProperty("controlForTakePhotoOnTime")]
        public uint ControlForTakePhotoOnTime { get; set; }

        [JsonProperty("controlForTakePhotoOnDistance")]
        public uint ControlForTakePhotoOnDistance { get; set; }

        /// <summary>
        /// Phone numbers are strings, so leading zeros and plus signs survive a round trip that a
        /// numeric type would lose.
        /// </summary>
        [JsonProperty("monitoringPhoneNumber")]
        public string MonitoringPhoneNumber { get; set; }

        [JsonProperty("odometerReadings")]
        public uint OdometerReadings { get; set; }

        [JsonProperty("overSpeedDuration")]
        public uint OverSpeedDuration { get; set; }

        /// <summary>
        /// PlateColor and the province and city ids are bare ints; no lookup of what they mean
        /// happens here.
        /// </summary>
        [JsonProperty("plateColor")]
        public int PlateColor { get; set; }

        [JsonProperty("plateNumber")]
        public string PlateNumber { get; set; }

        [JsonProperty("platformPhoneNumber")]
        public string PlatformPhoneNumber { get; set; }

        [JsonProperty("platformSmsPhoneNumber")]
        public string PlatformSmsPhoneNumber { get; set; }

        [JsonProperty("privilegeSmsPhoneNumber")]
        public string PrivilegeSmsPhoneNumber { get; set; }

        [JsonProperty("provinceId")]
        public int ProvinceId { get; set; }

        [JsonProperty("cityId")]
        public int CityId { get; set; }

        [JsonProperty("mac")]
        public string Mac { get; set; }

        [JsonProperty("receiveDeviceSmsPhoneNumber")]
        public string ReceiveDeviceSmsPhoneNumber { get; set; }

        [JsonProperty("resetPhoneNumber")]
        public string ResetPhoneNumber { get; set; }

        /// <summary>
        /// The key is "retartPhoneNumber" while the property is RestartPhoneNumber. The key string
        /// is what gets read and written, and TalkMonitorParamModel uses the same key, so both
        /// classes must keep it identical.
        /// </summary>
        [JsonProperty("retartPhoneNumber")]
        public string RestartPhoneNumber { get; set; }

        [JsonProperty("serverAddress")]
        public string ServerAddress { get; set; }

        /// <summary>
        /// SMS, TCP and UDP each get an answer timeout and a repeat count as signed ints; units are
        /// not stated in this model.
        /// </summary>
        [JsonProperty("smsAnswerTimeout")]
        public int SmsAnswerTimeout { get; set; }

        [JsonProperty("smsRepeatCount")]
        public int SmsRepeatCount { get; set; }

        [JsonProperty("tcpAnswerTimeout")]
        public int TcpAnswerTimeout { get; set; }

        [JsonProperty("tcpPort")]
        public int TcpPort { get; set; }

        [JsonProperty("tcpRepeatCount")]
        public int TcpRepeatCount { get; set; }

        [JsonProperty("udpAnswerTimeout")]
        public int UdpAnswerTimeout { get; set; }

        [JsonProperty("udpPort")]
        public int UdpPort { get; set; }

        [JsonProperty("udpRepeatCount")]
        public int UdpRepeatCount { get; set; }

        [JsonProperty("gnssLocationMode")]
        public int GnssLocationMode { get; set; }

        /// <summary>
        /// The GNSS rates and upload settings are uint while GnssLocationMode is int. Beyond those
        /// declared types, no value is checked.
        /// </summary>
        [JsonProperty("gnssBaudRate")]
        public uint GnssBaudRate { get; set; }

        [JsonProperty("gnssOutputFrequency")]
        public uint GnssOutputFrequency { get; set; }

        [JsonProperty("gnssCollectionFrequency")]
        public uint GnssCollectionFrequency { get; set; }

        [JsonProperty("gnssLocationDataUploadWay")]
        public uint GnssLocationDataUploadWay { get; set; }

        [JsonProperty("gnssLocationDataUploadSet")]
        public uint GnssLocationDataUploadSet { get; set; }

        /// <summary>
        /// CAN channels 1 and 2 each have a collection span and an upload span as separate uints.
        /// The model does not require the upload span to be at least the collection span.
        /// </summary>
        [JsonProperty("canChn1CollectionTimeSpan")]
        public uint CanChn1CollectionTimeSpan { get; set; }

        [JsonProperty("canChn1UploadTimeSpan")]
        public uint CanChn1UploadTimeSpan { get; set; }

        [JsonProperty("canChn2CollectionTimeSpan")]
        public uint CanChn2CollectionTimeSpan { get; set; }

        [JsonProperty("canChn2UploadTimeSpan")]
        public uint CanChn2UploadTimeSpan { get; set; }

        /// <summary>
        /// The only ulong in the class carries 64 bits, so values above 4294967295 fit here but
        /// would not fit in a uint field.
        /// </summary>
        [JsonProperty("canSingleCollectionSet")]
        public ulong CanSingleCollectionSet { get; set; }

        /// <summary>
        /// Nested object under "drivingForbid". It is null after reading when the key is missing,
        /// so check it before reaching StartTime and EndTime.
        /// </summary>
        [JsonProperty("drivingForbid")]
        public DrivingForbidModel DrivingForbid { get; set; }
    }

    /// <summary>
    /// Switch is an int rather than a bool, so values other than 0 and 1 are kept as sent.
    /// StartTime and EndTime are strings with no time format imposed here.
    /// </summary>
    public class DrivingForbidModel
    {
        [JsonProperty("switch")]
        public int Switch { get; set; }

        [JsonProperty("startTime")]
        public string StartTime { get; set; }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }
    }

    /// <summary>
    /// Stream settings split into a real-time group and a stored group, each with the same five
    /// fields. Encoding mode, resolution and frame rate are int, while key frame count and bit rate
    /// are uint.
    /// </summary>
    public class AvPropertiesModel
    {
        [JsonProperty("realStreamEncodingMode")]
        public int RealStreamEncodingMode { get; set; }

        [JsonProperty("realStreamResolution")]
        public int RealStreamResolution { get; set; }

        [JsonProperty("realStreamKeyFrameCount")]
        public uint RealStreamKeyFrameCount { get; set; }

        [JsonProperty("realStreamFrameRate")]
        public int RealStreamFrameRate { get; set; }

        [JsonProperty("realStreamBitRate")]
        public uint RealStreamBitRate { get; set; }

        [JsonProperty("storedStreamEncodingMode")]
        public int StoredStreamEncodingMode { get; set; }

        [JsonProperty("storedStreamResolution")]
        public int StoredStreamResolution { get; set; }

        [JsonProperty("storedStreamKeyFrameCount")]
        public uint StoredStreamKeyFrameCount { get; set; }

        [JsonProperty("storedStreamFrameRate")]
        public int StoredStreamFrameRate { get; set; }

        [JsonProperty("storedStreamBitRate")]
        public uint StoredStreamBitRate { get; set; }

        /// <summary>
        /// The C# name EnableSound maps to the short key "sound".
        /// </summary>
        [JsonProperty("sound")]
        public bool EnableSound { get; set; }

        /// <summary>
        /// Uses AvOsdModel, the same type as each per-channel entry in AvChannelDetailsModel, so a
        /// change to that class alters both places.
        /// </summary>
        [JsonProperty("osd")]
        public AvOsdModel Osd { get; set; }
    }

    /// <summary>
    /// Seven on/off overlay flags. When the osd object is present but a key is missing, that flag
    /// reads as false, so an omitted flag and an explicit false look the same after
    /// deserialization.
    /// </summary>
    public class AvOsdModel
    {
        [JsonProperty("dateTime")]
        public bool DateTime { get; set; }

        [JsonProperty("plate")]
        public bool Plate { get; set; }

        [JsonProperty("channel")]
        public bool Channel { get; set; }

        [JsonProperty("position")]
        public bool Position { get; set; }

        [JsonProperty("vssSpeed")]
        public bool VssSpeed { get; set; }

        [JsonProperty("gnssSpeed")]
        public bool GnssSpeed { get; set; }

        [JsonProperty("drivingTime")]
        public bool DrivingTime { get; set; }
    }

    /// <summary>
    /// Counts and lists are independent properties. The model keeps no link between AvChannel and
    /// the length of AvChannelSettings, or between the other counts and their lists, so code that
    /// edits one must update the other.
    /// </summary>
    public class AvChannelDefineModel
    {
        /// <summary>
        /// 物理通道数 1 3 4
        /// </summary>
        [JsonProperty("avChannel")]
        public int AvChannel { get; set; }

        /// <summary>
        /// 音频通道数 1
        /// </summary>
        [JsonProperty("audioChannel")]
        public int AudioChannel { get; set; }

        /// <summary>
        /// 视频通道数 1 3 4
        /// </summary>
        [JsonProperty("videoChannel")]
        public int VideoChannel { get; set; }

        /// <summary>
        /// 物理通道设置
        /// </summary>
        [JsonProperty("avChannelSettings")]
        public List<AvChannelModel> AvChannelSettings { get; set; }

        /// <summary>
        /// 音频物理通道设置 只需要一个
        /// </summary>
        [JsonProperty("audioChannelSettings")]
        public List<AvChannelModel> AudioChannelSettings { get; set; }

        /// <summary>
        /// 视频通道设置
        /// </summary>
        [JsonProperty("videoChannelSettings")]
        public List<AvChannelModel> VideoChannelSettings { get; set; }
    }

    /// <summary>
    /// One entry of the channel lists above. Channel and LogicalChannel are separate ints, and
    /// ChannelType and PtzConnected are plain ints rather than enums or bools.
    /// </summary>
    public class AvChannelModel
    {
        [JsonProperty("channel")]
        public int Channel { get; set; }

        [JsonProperty("logicalChannel")]
        public int LogicalChannel { get; set; }

        [JsonProperty("channelType")]
        public int ChannelType { get; set; }

        [JsonProperty("ptzConnected")]
        public int PtzConnected { get; set; }
    }

    /// <summary>
    /// The property ChannelCount maps to the key "aloneChannel". As in AvChannelDefineModel, this
    /// count is not tied to the length of ChannelSettings.
    /// </summary>
    public class AvChannelDetailsModel
    {
        /// <summary>
        /// 单独视频通道数(上面的都是物理通道数)
        /// </summary>
        [JsonProperty("aloneChannel")]
        public int ChannelCount { get; set; }

        /// <summary>
        /// 某个视频通道设置
        /// </summary>
        [JsonProperty("channelSettings")]
        public List<AvSingleVideoChannelModel> ChannelSettings { get; set; }
    }

    /// <summary>
    /// Has the same stream fields and types as AvPropertiesModel, plus LogicalChannel to pick the
    /// channel. It has no sound field, so that setting exists only at the global level.
    /// </summary>
    public class AvSingleVideoChannelModel
    {
        [JsonProperty("logicalChannel")]
        public int LogicalChannel { get; set; }

        [JsonProperty("osd")]
        public AvOsdModel Osd { get; set; }

        [JsonProperty("realStreamEncodingMode")]
        public int RealStreamEncodingMode { get; set; }

        [JsonProperty("realStreamResolution")]
        public int RealStreamResolution { get; set; }

        [JsonProperty("realStreamKeyFrameCount")]
        public uint RealStreamKeyFrameCount { get; set; }

        [JsonProperty("realStreamFrameRate")]
        public int RealStreamFrameRate { get; set; }

        [JsonProperty("realStreamBitRate")]
        public uint RealStreamBitRate { get; set; }

        [JsonProperty("storedStreamEncodingMode")]
        public int StoredStreamEncodingMode { get; set; }

        [JsonProperty("storedStreamResolution")]
        public int StoredStreamResolution { get; set; }

        [JsonProperty("storedStreamKeyFrameCount")]
        public uint StoredStreamKeyFrameCount { get; set; }

        [JsonProperty("storedStreamFrameRate")]
        public int StoredStreamFrameRate { get; set; }

        [JsonProperty("storedStreamBitRate")]
        public uint StoredStreamBitRate { get; set; }
    }

    /// <summary>
    /// All three values are signed ints, so negative megabytes or minutes are not rejected by the
    /// model.
    /// </summary>
    public class SpecialAlarmRecordingParametersModel
    {
        /// <summary>
        /// 存储限额(MB)
        /// </summary>
        [JsonProperty("storageLimit")]
        public int StorageLimit { get; set; }

        /// <summary>
        /// 单个录像最大时长(分钟)
        /// </summary>
        [JsonProperty("maxRecordingMinute")]
        public int MaxRecordingMinute { get; set; }

        /// <summary>
        /// 报警前多长时间(分钟)
        /// </summary>
        [JsonProperty("beforeAlarmMinute")]
        public int BeforeAlarmMinute { get; set; }
    }

    /// <summary>
    /// Seven alarm flags. A key missing on read leaves its flag false.
    /// </summary>
    public class AlarmShieldSettingsModel
    {
        [JsonProperty("videoLost")]
        public bool VideoLost { get; set; }

        [JsonProperty("cameraCoverd")]
        public bool CameraCoverd { get; set; }

        [JsonProperty("storage")]
        public bool Storage { get; set; }

        [JsonProperty("otherVideoDeviceFault")]
        public bool OtherVideoDeviceFault { get; set; }

        [JsonProperty("busOverload")]
        public bool BusOverload { get; set; }

        [JsonProperty("abnormalDrivingBehavior")]
        public bool AbnormalDrivingBehavior { get; set; }

        [JsonProperty("specialAlarmStorageFullWarning")]
        public bool SpecialAlarmStorageFullWarning { get; set; }
    }

    /// <summary>
    /// StandardLoad and FatigeLevel are bare ints. The key "fatigeLevel" must keep the spelling the
    /// payload uses.
    /// </summary>
    public class AlarmVideoAnalyzeModel
    {
        [JsonProperty("standardLoad")]
        public int StandardLoad { get; set; }

        [JsonProperty("fatigeLevel")]
        public int FatigeLevel { get; set; }
    }

    /// <summary>
    /// Three nested parts: which wake-up modes are on, which alarms wake the terminal, and the
    /// timed plan. Each part is null after reading if its key is absent.
    /// </summary>
    public class SleepAndWakeUpModel
    {
        [JsonProperty("wakeUpMode")]
        public WakeUpModel WakeUpMode { get; set; }

        [JsonProperty("alarms")]
        public WakeUpAlarmsModel Alarms { get; set; }

        [JsonProperty("plan")]
        public WakeUpPlanModel Plan { get; set; }
    }

    public class WakeUpModel
    {
        [JsonProperty("byAlarm")]
        public bool ByAlarm { get; set; }

        [JsonProperty("byPlan")]
        public bool ByPlan { get; set; }

        [JsonProperty("byHand")]
        public bool ByHand { get; set; }
    }

    public class WakeUpAlarmsModel
    {
        [JsonProperty("emergence")]
        public bool Emergence { get; set; }

        [JsonProperty("collision")]
        public bool Collision { get; set; }

        [JsonProperty("doorOpen")]
        public bool DoorOpen { get; set; }
    }

    /// <summary>
    /// Day marks the weekdays and Time holds the time windows. The list may be null or of any
    /// length, and nothing checks the Index values for gaps or duplicates.
    /// </summary>
    public class WakeUpPlanModel
    {
        [JsonProperty("day")]
        public PlanDay Day { get; set; }

        [JsonProperty("time")]
        public List<PlanTime> Time { get; set; }
    }

    /// <summary>
    /// One bool per weekday; each reads as false when its key is absent.
    /// </summary>
    public class PlanDay
    {
        [JsonProperty("monday")]
        public bool Monday { get; set; }

        [JsonProperty("tuesday")]
        public bool Tuesday { get; set; }

        [JsonProperty("wednesday")]
        public bool Wednesday { get; set; }

        [JsonProperty("thursday")]
        public bool Thursday { get; set; }

        [JsonProperty("friday")]
        public bool Friday { get; set; }

        [JsonProperty("saturday")]
        public bool Saturday { get; set; }

        [JsonProperty("sunday")]
        public bool Sunday { get; set; }
    }

    /// <summary>
    /// One time window. Start and End are strings, so neither a time format nor start-before-end
    /// order is enforced here.
    /// </summary>
    public class PlanTime
    {
        [JsonProperty("index")]
        public int Index { get; set; }

        [JsonProperty("wakeUpFlag")]
        public int WakeUpFlag { get; set; }

        [JsonProperty("start")]
        public string Start { get; set; }

        [JsonProperty("end")]
        public string End { get; set; }
    }
}
