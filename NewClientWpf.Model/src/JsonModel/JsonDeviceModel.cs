/*
 * Defines the JSON shapes, read and written with Newtonsoft.Json, for device JT parameter groups.
 * The query-result classes extend QueryJtParamResultModel with one typed parameter group each. The
 * set-request wrappers each hold a single group under the key given in their JsonProperty
 * attribute. To send a group, a caller builds a wrapper (whose constructor already allocates the
 * inner group), assigns that group's int fields, and serializes the wrapper so the group lands
 * under its attribute key. The group classes are plain int property bags with no validation and no
 * shared state, and nothing here requires a call order beyond assigning fields before serializing.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    #region query jtparam result
    /// <summary>
    /// Adds the vehicle failure group to whatever QueryJtParamResultModel carries. The property has
    /// no JsonProperty attribute, so Newtonsoft matches it by its C# name unless serializer
    /// settings change that. Unlike the set wrappers, this class has no constructor, so the
    /// property stays null when the reply lacks that key, and callers reading it need a null check.
    /// </summary>
    public class VehicleFailureJtParamResultModel : QueryJtParamResultModel
    {
        /// <summary>
        /// The type is the same VehicleFailureParamsModel that SetVehicleFailureParamsModel sends,
        /// so a queried group can be edited and assigned to a set wrapper without copying field by
        /// field.
        /// </summary>
        public VehicleFailureParamsModel VehicleFailureParams { get; set; }
    }

    /// <summary>
    /// Query result for the GNSS alarm group; it reuses GnssAlarmParamsModel, the type the spParams
    /// set wrapper sends, and is null when the reply does not contain the matching key.
    /// </summary>
    public class GnssAlarmJtParamResultModel : QueryJtParamResultModel
    {
        public GnssAlarmParamsModel GnssAlarmParams { get; set; }
    }

    /// <summary>
    /// Query result for the load monitor group; it shares LoadMonitorParamsModel with
    /// SetLoadMonitorParamsModel and, with no constructor, leaves the group null if the key is
    /// missing.
    /// </summary>
    public class LoadMonitorJtParamResultModel : QueryJtParamResultModel
    {
        public LoadMonitorParamsModel LoadMonitorParams { get; set; }
    }

    /// <summary>
    /// Query result for the height and width limit group; it shares HeightLimitMonitorParamsModel
    /// with SetHeightLimitMonitorParamsModel, so the query and set payloads carry the same two
    /// fields.
    /// </summary>
    public class HeightLimitMonitorJtParamResultModel : QueryJtParamResultModel
    {
        public HeightLimitMonitorParamsModel HeightLimitMonitorParams { get; set; }
    }

    #endregion

    #region set jtparam model
    /// <summary>
    /// Set request that wraps TpmsParamsModel. The constructor allocates the group so callers can
    /// assign its fields at once, and a fresh wrapper serializes an object rather than null under
    /// the key.
    /// </summary>
    public class SetYueTpmsParamsModel
    {
        public SetYueTpmsParamsModel()
        {
            TpmsParams = new TpmsParamsModel();
        }

        /// <summary>
        /// The JSON key comes from this attribute, not from the property name. Renaming TpmsParams
        /// leaves the payload unchanged, while editing the string changes what the receiver sees.
        /// </summary>
        [JsonProperty("yueTmpsParams")]
        public TpmsParamsModel TpmsParams { get; set; }
    }



    /// <summary>
    /// Set request that wraps BsdParamsModel. It follows the same pattern as the TPMS wrapper: the
    /// group is allocated up front, and the attribute key alone decides the JSON name.
    /// </summary>
    public class SetYueBsdParamsModel
    {
        public SetYueBsdParamsModel()
        {
            // Allocating here means serializing a wrapper nobody filled still emits the nested
            // object under yueBSDParams, with whatever defaults BsdParamsModel has, instead of
            // null.
            BsdParams = new BsdParamsModel();
        }

        [JsonProperty("yueBSDParams")]
        public BsdParamsModel BsdParams { get; set; }
    }

    /// <summary>
    /// Although it sits among the set models, this class derives from QueryJtParamResultModel and
    /// carries the smart video group from a query reply. It uses the same SmartVideoParamsModel as
    /// SetSmartVideoParamsModel.
    /// </summary>
    public class SmartVideoJtParamResultModel : QueryJtParamResultModel
    {
        /// <summary>
        /// 加标智能视频参数
        /// </summary>
        public SmartVideoParamsModel SmartVideoParams { get; set; }
    }

    /// <summary>
    /// Set request for the smart video group. The group is held under yueSmartVideoProtocolVersion,
    /// and the group itself carries only a version number.
    /// </summary>
    public class SetSmartVideoParamsModel
    {
        /// <summary>
        /// With the group built here, a new request serializes as yueSmartVideoProtocolVersion
        /// holding version 0 until Version is assigned. A receiver cannot tell that 0 from a
        /// deliberately sent 0.
        /// </summary>
        public SetSmartVideoParamsModel()
        {
            SmartVideoParams = new SmartVideoParamsModel();
        }

        /// <summary>
        /// 加标智能视频参数
        /// </summary>
        [JsonProperty("yueSmartVideoProtocolVersion")]
        public SmartVideoParamsModel SmartVideoParams { get; set; }
    }

    /// <summary>
    /// Holds a single int. Nothing limits it to known protocol versions, so any int assigned is
    /// written out unchanged.
    /// </summary>
    public class SmartVideoParamsModel
    {
        /// <summary>
        /// An int default of 0 is sent when no value is set. When reading a reply with no version
        /// key, the property also stays 0.
        /// </summary>
        [JsonProperty("version")]
        public int Version { get; set; }
    }

    /// <summary>
    /// Set request that nests DriverIdentityParamsModel under the DIParams key. The constructor
    /// pre-builds the group so its fields can be assigned straight away.
    /// </summary>
    public class SetDriverIdentityParamsModel
    {
        public SetDriverIdentityParamsModel()
        {
            DriverIdentity = new DriverIdentityParamsModel();
        }

        /// <summary>
        /// 驾驶员身份参数
        /// </summary>
        [JsonProperty("DIParams")]
        public DriverIdentityParamsModel DriverIdentity { get; set; }
    }

    /// <summary>
    /// 驾驶员身份参数
    /// </summary>
    public class DriverIdentityParamsModel
    {
        /// <summary>
        /// These four leading keys also appear in VehicleStatusParamsModel,
        /// DrivingStatusParamsModel, VehicleFailureParamsModel and GnssAlarmParamsModel. Each class
        /// declares them separately rather than inheriting them, so editing a key here is not
        /// picked up by the others.
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; }

        /// <summary>
        /// Volume is passed through as a raw int, with no range or mapping applied in this class.
        /// </summary>
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; }

        /// <summary>
        /// Resolution is a raw int code; this class neither validates it nor translates it into a
        /// size.
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; }

        /// <summary>
        /// Like the photo resolution, the video resolution is written exactly as assigned.
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; }

        /// <summary>
        /// TimeToCompare and the record-time, photo-count and interval fields after it are plain
        /// ints. The record-time fields hold a before-N and after-M second span in one int, and
        /// this class does no splitting, packing or range checking, so any encoding the receiver
        /// expects must already be in the assigned value.
        /// </summary>
        [JsonProperty("timeToCompare")]
        public int TimeToCompare { get; set; }

        /// <summary>
        /// 读卡失败报警录像时间：前N秒
        /// </summary>
        [JsonProperty("readICCardFailedAlarmRecordTimeAfterBefore")]
        public int ReadICCardFailedAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 读卡失败报警抓拍照片数
        /// </summary>
        [JsonProperty("readICCardFailedAlarmTakePhotoCount")]
        public int ReadICCardFailedAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 读卡失败报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("readICCardFailedAlarmTakePhotoTimeInterval")]
        public int ReadICCardFailedAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 人证对比失败报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("faceCompareFailedAlarmRecordTimeAfterBefore")]
        public int FaceCompareFailedAlarmRecordTimeAfterBefore { get; set; }
        /// <summary>
        /// 人脸对比失败报警抓拍照片数量
        /// </summary>
        [JsonProperty("faceCompareFailedAlarmTakePhotoCount")]
        public int FaceCompareFailedAlarmTakePhotoCount { get; set; }
        /// <summary>
        /// 人脸对比失败报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("faceCompareFailedAlarmTakePhotoTimeInterval")]
        public int FaceCompareFailedAlarmTakePhotoTimeInterval { get; set; }
    }

    /// <summary>
    /// Set request that nests VehicleStatusParamsModel under the VOMParams key. It has the same
    /// constructor pattern as the other set wrappers.
    /// </summary>
    public class SetVehicleStatusParamsModel
    {
        public SetVehicleStatusParamsModel()
        {
            // Pre-allocating the group lets a caller write wrapper.VehicleStatus.X directly.
            // Without it, that first access would throw a NullReferenceException.
            VehicleStatus = new VehicleStatusParamsModel();
        }

        /// <summary>
        /// 车辆状态参数
        /// </summary>
        [JsonProperty("VOMParams")]
        public VehicleStatusParamsModel VehicleStatus { get; set; }
    }

    /// <summary>
    /// 车辆状态参数
    /// </summary>
    public class VehicleStatusParamsModel
    {
        /// <summary>
        /// Same key as the first field in DriverIdentityParamsModel, but a separate property.
        /// Changing the value or key here does not touch the driver identity group.
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; }

        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; }

        /// <summary>
        /// Resolution code passed through without checks, matching the other groups.
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; }

        /// <summary>
        /// The forward collision thresholds below are whole-second ints. A threshold such as 1.5 s
        /// cannot be held, and there are three separate values: warning, first-level and
        /// second-level. This class does not enforce any ordering among them.
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; }

        /// <summary>
        /// 前向碰撞报警预警阈值(s)
        /// </summary>
        [JsonProperty("fCollisionAlarmWarningThresholdTime")]
        public int FCollisionAlarmWarningThresholdTime { get; set; }

        /// <summary>
        /// 前向碰撞预警一级阈值(s)
        /// </summary>
        [JsonProperty("fCollisionWarningThresholdTime")]
        public int FCollisionWarningThresholdTime { get; set; }

        /// <summary>
        /// 前向碰撞报警二级报警阈值(s)
        /// </summary>
        [JsonProperty("fCollisionAlarmThresholdTime")]
        public int FCollisionAlarmThresholdTime { get; set; }

        /// <summary>
        /// 前向碰撞报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("fCollisionAlarmRecordTimeAfterBefore")]
        public int FCollisionAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 前向碰撞报警抓拍照片数
        /// </summary>
        [JsonProperty("fCollisionAlarmTakePhotoCount")]
        public int FCollisionAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 前向碰撞报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("fCollisionAlarmTakePhotoTimeInterval")]
        public int FCollisionAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 车道偏移报警预警阈值(速度 km/h)
        /// </summary>
        [JsonProperty("lanesOffsetAlarmWarningThresholdSpeed")]
        public int LanesOffsetAlarmWarningThresholdSpeed { get; set; }

        /// <summary>
        /// 车道偏移报录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("lanesOffsetAlarmRecordTimeAfterBefore")]
        public int LanesOffsetAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 车道偏移报警抓拍照片数
        /// </summary>
        [JsonProperty("lanesOffsetAlarmTakePhotoCount")]
        public int LanesOffsetAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 车道偏移报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("lanesOffsetAlarmTakePhotoTimeInterval")]
        public int LanesOffsetAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 超速报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("overSpeedAlarmRecordTimeAfterBefore")]
        public int OverSpeedAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 超速报警抓拍照片数
        /// </summary>
        [JsonProperty("overSpeedAlarmTakePhotoCount")]
        public int OverSpeedAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 超速报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("overSpeedAlarmTakePhotoTimeInterval")]
        public int OverSpeedAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 方向盘偏移报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("lineOffsetAlarmRecordTimeAfterBefore")]
        public int LineOffsetAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 方向盘偏移报警抓拍照片数
        /// </summary>
        [JsonProperty("lineOffsetAlarmTakePhotoCount")]
        public int LineOffsetAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 方向盘偏移报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("lineOffsetAlarmTakePhotoTimeInterval")]
        public int LineOffsetAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 计划外行驶区域报警录像时间：前N秒-后M秒
        /// </summary> 
        [JsonProperty("noDrivingAreaAlarmRecordTimeAfterBefore")]
        public int NoDrivingAreaAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 计划外行驶区域报警抓拍照片数
        /// </summary>
        [JsonProperty("noDrivingAreaAlarmTakePhotoCount")]
        public int NoDrivingAreaAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 计划外行驶区域报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("noDrivingAreaAlarmTakePhotoTimeInterval")]
        public int NoDrivingAreaAlarmTakePhotoTimeInterval { get; set; }
    }

    /// <summary>
    /// Parameter group for harsh driving events, serialized under aggDrvParams by its set wrapper.
    /// Quick acceleration, deceleration and turning each pair a duration limit in seconds with a
    /// force limit. Idle, abnormal stall, neutral coasting and engine over-rotation each take a
    /// duration, a speed and an engine speed threshold. alarmEnabled uses 1 for on and 2 for off,
    /// so a freshly built instance sends 0, neither documented value, until a caller sets it.
    /// </summary>
    public class SiChuanIntenseDrivingParamsModel
    {
        /// <summary>
        /// 报警开关，是否开启报警：1-开启2-不开启
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public int AlarmEnabled { get; set; }

        /// <summary>
        ///  急加速的持续时间限值,单位s
        /// </summary>
        [JsonProperty("quickAccAlarmThresholdTime")]
        public int QuickAccAlarmThresholdTime { get; set; }

        /// <summary>
        /// 急加速的过载值限值
        /// </summary>
        [JsonProperty("quickAccGravityForceThreshold")]
        public int QuickAccGravityForceThreshold { get; set; }

        /// <summary>
        /// 急减速的持续时间限值,单位s
        /// </summary>
        [JsonProperty("quickDecAlarmThresholdTime")]
        public int QuickDecAlarmThresholdTime { get; set; }

        /// <summary>
        /// 急减速的过载值限值
        /// </summary>
        [JsonProperty("quickDecGravityForceThreshold")]
        public int QuickDecGravityForceThreshold { get; set; }

        /// <summary>
        /// 急转弯的持续时间限值,单位s
        /// </summary>
        [JsonProperty("quickTurnAlarmThresholdTime")]
        public int QuickTurnAlarmThresholdTime { get; set; }

        /// <summary>
        /// 急转弯的过载值限值
        /// </summary>
        [JsonProperty("quickTurnGravityForceThreshold")]
        public int QuickTurnGravityForceThreshold { get; set; }

        /// <summary>
        ///  怠速的持续时间限值,单位s
        /// </summary>
        [JsonProperty("idleAlarmThresholdTime")]
        public int IdleAlarmThresholdTime { get; set; }

        /// <summary>
        /// 怠速的速度比较阈值
        /// </summary>
        [JsonProperty("idleAlarmThresholdSpeed")]
        public int IdleAlarmThresholdSpeed { get; set; }

        /// <summary>
        /// 怠速的转速比较阈值
        /// </summary>
        [JsonProperty("idleAlarmThresholdEngineSpeed")]
        public int IdleAlarmThresholdEngineSpeed { get; set; }

        /// <summary>
        /// 异常熄火的持续时间限值,单位s
        /// </summary>
        [JsonProperty("abnormalStalledAlarmThresholdTime")]
        public int AbnormalStalledAlarmThresholdTime { get; set; }

        /// <summary>
        ///异常熄火的速度比较阈值
        /// </summary>
        [JsonProperty("abnormalStalledAlarmThresholdSpeed")]
        public int AbnormalStalledAlarmThresholdSpeed { get; set; }

        /// <summary>
        /// 异常熄火的转速比较阈值
        /// </summary>
        [JsonProperty("abnormalStalledAlarmThresholdEngineSpeed")]
        public int AbnormalStalledAlarmThresholdEngineSpeed { get; set; }

        /// <summary>
        /// 空挡滑行的持续时间限值,单位s
        /// </summary>
        [JsonProperty("neutralGearAlarmThresholdTime")]
        public int NeutralGearAlarmThresholdTime { get; set; }

        /// <summary>
        /// 空挡滑行的速度比较阈值
        /// </summary>
        [JsonProperty("neutralGearAlarmThresholdSpeed")]
        public int NeutralGearAlarmThresholdSpeed { get; set; }

        /// <summary>
        /// 空挡滑行的转速比较阈值
        /// </summary>
        [JsonProperty("neutralGearAlarmThresholdEngineSpeed")]
        public int NeutralGearAlarmThresholdEngineSpeed { get; set; }

        /// <summary>
        /// 发动机超转的持续时间限值,单位s
        /// </summary>
        [JsonProperty("engineOverRotationAlarmThresholdTime")]
        public int EngineOverRotationAlarmThresholdTime { get; set; }

        /// <summary>
        /// 发动机超转的速度比较阈值
        /// </summary>
        [JsonProperty("engineOverRotationAlarmThresholdSpeed")]
        public int EngineOverRotationAlarmThresholdSpeed { get; set; }

        /// <summary>
        /// 发动机超转的转速比较阈值
        /// </summary>
        [JsonProperty("engineOverRotationAlarmThresholdEngineSpeed")]
        public int EngineOverRotationAlarmThresholdEngineSpeed { get; set; }
    }

    /// <summary>
    /// Set request that nests SiChuanIntenseDrivingParamsModel under aggDrvParams. No query-result
    /// class for this group appears among these models.
    /// </summary>
    public class SetSiChuanIntenseDrivingParamsModel
    {
        public SetSiChuanIntenseDrivingParamsModel()
        {
            // The group is created here so that every threshold starts at 0 and can be assigned
            // individually before serializing.
            IntenseDriving = new SiChuanIntenseDrivingParamsModel();
        }

        /// <summary>
        /// 四川新版激烈驾驶参数
        /// </summary>
        [JsonProperty("aggDrvParams")]
        public SiChuanIntenseDrivingParamsModel IntenseDriving { get; set; }
    }

    /// <summary>
    /// Set request that nests DrivingStatusParamsModel under DBMParams. Serializing it right after
    /// construction sends every field as 0.
    /// </summary>
    public class SetDrivingStatusParamsModel
    {
        public SetDrivingStatusParamsModel()
        {
            // Pre-building the group keeps DBMParams an object rather than null in the emitted
            // JSON.
            DrivingStatus = new DrivingStatusParamsModel();
        }

        /// <summary>
        /// 驾驶行为监测参数
        /// </summary>
        [JsonProperty("DBMParams")]
        public DrivingStatusParamsModel DrivingStatus { get; set; }
    }

    /// <summary>
    /// 驾驶行为监测参数
    /// </summary>
    public class DrivingStatusParamsModel
    {
        /// <summary>
        /// Fourth copy of the shared alarm speed threshold key, declared independently, as in the
        /// other parameter groups.
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; }

        /// <summary>
        /// Volume, photo resolution and video resolution below are raw ints that this class passes
        /// through unchanged.
        /// </summary>
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; }

        /// <summary>
        /// Resolution code with no validation here.
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; }

        /// <summary>
        /// Video resolution code with no validation here. The smoking and phone timing fields that
        /// follow are also whole-number ints.
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; }

        /// <summary>
        /// 吸烟报警判断时间间隔
        /// </summary>
        [JsonProperty("smokingAlarmTimeInterval")]
        public int SmokingAlarmTimeInterval { get; set; }

        /// <summary>
        /// 打电话报警判断时间间隔
        /// </summary>
        [JsonProperty("phoneAlarmJudgeTimeInterval")]
        public int PhoneAlarmJudgeTimeInterval { get; set; }

        /// <summary>
        /// 疲劳驾驶报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("pDriveAlarmRecordTimeAfterBefore")]
        public int PDriveAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 疲劳驾驶抓拍照片数
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoCount")]
        public int PDriveAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 疲劳驾驶抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoTimeInterval")]
        public int PDriveAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 打电话报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("phoneAlarmRecordTimeAfterBefore")]
        public int PhoneAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 打电话报警抓拍照片数
        /// </summary>
        [JsonProperty("phoneAlarmTakePhotoCount")]
        public int PhoneAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 打电话报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("phoneAlarmTakePhotoTimeInterval")]
        public int PhoneAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 分心驾驶报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("absentMindeAlarmRecordTimeAfterBefore")]
        public int AbsentMindeAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 分心驾驶报警抓拍照片数
        /// </summary>
        [JsonProperty("absentMindeAlarmTakePhotoCount")]
        public int AbsentMindeAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 分心驾驶报警抓拍照片间隔
        /// </summary>
        [JsonProperty("absentMindeAlarmTakePhotoTimeInterval")]
        public int AbsentMindeAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 异常驾驶行为报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("abnormalDriveRecordTimeAfterBefore")]
        public int AbnormalDriveRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 异常驾驶行为报警抓拍照片数
        /// </summary>
        [JsonProperty("abnormalDriveTakePhotoCount")]
        public int AbnormalDriveTakePhotoCount { get; set; }

        /// <summary>
        /// 异常驾驶行为报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("abnormalDriveTakePhotoTimeInterval")]
        public int AbnormalDriveTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 吸烟报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("smokingAlarmRecordTimeAfterBefore")]
        public int SmokingAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 吸烟报警抓拍照片数
        /// </summary>
        [JsonProperty("smokingAlarmTakePhotoCount")]
        public int SmokingAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 吸烟报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("smokingAlarmTakePhotoTimeInterval")]
        public int SmokingAlarmTakePhotoTimeInterval { get; set; }
    }

    /// <summary>
    /// Set request that nests VehicleFailureParamsModel under EFMParams. The same group type is
    /// returned by VehicleFailureJtParamResultModel, so query and set carry identical field sets.
    /// </summary>
    public class SetVehicleFailureParamsModel
    {
        public SetVehicleFailureParamsModel()
        {
            // Allocated up front, so a wrapper serialized without edits sends all failure-alarm
            // settings as 0.
            VehicleFailure = new VehicleFailureParamsModel();
        }

        /// <summary>
        /// 加标车辆故障参数
        /// </summary>
        [JsonProperty("EFMParams")]
        public VehicleFailureParamsModel VehicleFailure { get; set; }
    }

    /// <summary>
    /// Set request that nests GnssAlarmParamsModel under spParams. GnssAlarmJtParamResultModel
    /// returns the same type on query.
    /// </summary>
    public class SetGnssAlarmParamsModel
    {
        public SetGnssAlarmParamsModel()
        {
            // The constructor allocation means a new request's alarmEnabled and eventEnabled start
            // at 0, not at the documented 1 or 2, until assigned.
            GnssAlarm = new GnssAlarmParamsModel();
        }

        /// <summary>
        /// GNSS故障参数
        /// </summary>
        [JsonProperty("spParams")]
        public GnssAlarmParamsModel GnssAlarm { get; set; }
    }

    /// <summary>
    /// Set request that nests LoadMonitorParamsModel under loadMonitorParams. It pairs with
    /// LoadMonitorJtParamResultModel.
    /// </summary>
    public class SetLoadMonitorParamsModel
    {
        public SetLoadMonitorParamsModel()
        {
            // The group is created here so callers can fill its seven ints without a null check.
            LoadMonitor = new LoadMonitorParamsModel();
        }

        /// <summary>
        /// 装载监测参数
        /// </summary>
        [JsonProperty("loadMonitorParams")]
        public LoadMonitorParamsModel LoadMonitor { get; set; }
    }

    /// <summary>
    /// Set request that nests HeightLimitMonitorParamsModel under headMonitorParams. The key
    /// differs from the class name, and only the attribute string decides what the receiver sees.
    /// </summary>
    public class SetHeightLimitMonitorParamsModel
    {
        public SetHeightLimitMonitorParamsModel()
        {
            // Pre-building the group means an unfilled request sends a height and width of 0.
            HeightLimit = new HeightLimitMonitorParamsModel();
        }

        /// <summary>
        /// 限高 宽监测参数
        /// </summary>
        [JsonProperty("headMonitorParams")]
        public HeightLimitMonitorParamsModel HeightLimit { get; set; }
    }

    /// <summary>
    /// Set request for the SiChuanAdasParamsModel group under "cyroBexAdas".
    /// </summary>
    public class SetSiChuanAdasParamsModel
    {
        /// <summary>
        /// Building the inner group here keeps SiChuanAdas non-null, so callers can set ADAS fields
        /// immediately and serialization writes an object under the key.
        /// </summary>
        public SetSiChuanAdasParamsModel()
        {
            SiChuanAdas = new SiChuanAdasParamsModel();
        }

        //四川终端ADAS报警参数
        [JsonProperty("cyroBexAdas")]
        public SiChuanAdasParamsModel SiChuanAdas { get; set; }
    }

    /// <summary>
    /// Load monitoring group. It has none of the four shared alarm fields, unlike most groups here.
    /// Both CAN message IDs are signed ints, which hold any 11-bit or 29-bit identifier, up to
    /// 536870911 for 29 bits, without overflow. Mass, torque, direction, period and filter factor
    /// are passed through without units or checks.
    /// </summary>
    public class LoadMonitorParamsModel
    {
        /// <summary>
        /// 装载限值
        /// </summary>
        [JsonProperty("limitTotalMass")]
        public int LimitTotalMass { get; set; }

        /// <summary>
        /// 发动机牵引力限值
        /// </summary>
        [JsonProperty("limitEngineTorque")]
        public int LimitEngineTorque { get; set; }

        /// <summary>
        /// 载荷Can ID1
        /// </summary>
        [JsonProperty("canMessageID1")]
        public int CanMessageId1 { get; set; }

        /// <summary>
        /// 载荷Can ID2
        /// </summary>
        [JsonProperty("canMessageID2")]
        public int CanMessageId2 { get; set; }

        /// <summary>
        /// 安装方向
        /// </summary>
        [JsonProperty("installDirection")]
        public int InstallDirection { get; set; }

        /// <summary>
        /// 计算周期
        /// </summary>
        [JsonProperty("calcPeriod")]
        public int CalcPeriod { get; set; }

        /// <summary>
        /// 计算滤波系数
        /// </summary>
        [JsonProperty("calcFilterFactor")]
        public int CalcFilterFactor { get; set; }
    }

    /// <summary>
    /// Carries only vehicle height and width as ints. No unit is applied in this class, and 0 is
    /// sent for any field left unset.
    /// </summary>
    public class HeightLimitMonitorParamsModel
    {
        /// <summary>
        /// 车辆高度
        /// </summary>
        [JsonProperty("vehicleHeight")]
        public int VehicleHeight { get; set; }

        /// <summary>
        /// 车辆宽度
        /// </summary>
        [JsonProperty("vehicleWidth")]
        public int VehicleWidth { get; set; }
    }

    /// <summary>
    /// 加标车辆故障参数
    /// </summary>
    public class VehicleFailureParamsModel
    {
        /// <summary>
        /// Shared alarm speed threshold key, declared again in this class. The failure-specific
        /// fields that follow are also whole-number ints.
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; }

        /// <summary>
        /// Prompt volume passed through as assigned.
        /// </summary>
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; }

        /// <summary>
        /// Photo resolution code, unchecked here.
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; }

        /// <summary>
        /// Video resolution code, unchecked here. Shield and sunglasses duration thresholds follow
        /// in whole seconds.
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; }

        /// <summary>
        ///  遮挡报警持续时间阈值，单位s
        /// </summary>
        [JsonProperty("shieldAlarmTimeInterval")]
        public int ShieldAlarmTimeInterval { get; set; }

        /// <summary>
        /// 红外阻断墨镜报警持续时间阈值，单位s
        /// </summary>
        [JsonProperty("infraredBlockingSunglassesAlarmTimeInterval")]
        public int InfraredBlockingSunglassesAlarmTimeInterval { get; set; }

        /// <summary>
        /// 遮挡报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("shieldAlarmRecordTimeAfterBefore")]
        public int ShieldAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 遮挡报警抓拍照片数
        /// </summary>
        [JsonProperty("shieldAlarmTakePhotoCount")]
        public int ShieldAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 遮挡报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("shieldAlarmTakePhotoTimeInterval")]
        public int ShieldAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 红外阻断墨镜报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("iBSAlarmRecordTimeAfterBefore")]
        public int IBSAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 红外阻断墨镜报警抓拍照片数
        /// </summary>
        [JsonProperty("iBSAlarmTakePhotoCount")]
        public int IBSAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 红外阻断墨镜报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("iBSAlarmTakePhotoTimeInterval")]
        public int IBSAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 主存储器故障报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("mainStorageAlarmRecordTimeAfterBefore")]
        public int MainStorageAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 主存储器故障报警抓拍照片数
        /// </summary>
        [JsonProperty("mainStorageAlarmTakePhotoCount")]
        public int MainStorageAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 主存储器故障报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("mainStorageAlarmTakePhotoTimeInterval")]
        public int MainStorageAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 备份存储器故障报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("backupStorageAlarmRecordTimeAfterBefore")]
        public int BackupStorageAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 备份存储器故障报警抓拍照片数
        /// </summary>
        [JsonProperty("backupStorageAlarmTakePhotoCount")]
        public int BackupStorageAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 备份存储器故障报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("backupStorageAlarmTakePhotoTimeInterval")]
        public int BackupStorageAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 卫星信号故障报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("satelliteSignalAlarmRecordTimeAfterBefore")]
        public int SatelliteSignalAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 卫星信号故障报警抓拍照片数
        /// </summary>
        [JsonProperty("satelliteSignalAlarmTakePhotoCount")]
        public int SatelliteSignalAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 卫星信号故障报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("satelliteSignalAlarmTakePhotoTimeInterval")]
        public int SatelliteSignalAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 网络信号故障报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("networkSignalAlarmRecordTimeAfterBefore")]
        public int NetworkSignalAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 网络信号故障报警抓拍照片数
        /// </summary>
        [JsonProperty("networkSignalAlarmTakePhotoCount")]
        public int NetworkSignalAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 网络信号故障报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("networkSignalAlarmTakePhotoTimeInterval")]
        public int NetworkSignalAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 备份电池电压不足报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("backupBatteryVoltageLackAlarmRecordTimeAfterBefore")]
        public int BackupBatteryVoltageLackAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 备份电池电压不足报警抓拍照片数
        /// </summary>
        [JsonProperty("backupBatteryVoltageLackAlarmTakePhotoCount")]
        public int BackupBatteryVoltageLackAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 备份电池电压不足报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("backupBatteryVoltageLackAlarmTakePhotoTimeInterval")]
        public int BackupBatteryVoltageLackAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 备份电池无效报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("backupBatteryInvalidAlarmRecordTimeAfterBefore")]
        public int BackupBatteryInvalidAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 备份电池无效报警抓拍照片数
        /// </summary>
        [JsonProperty("backupBatteryInvalidAlarmTakePhotoCount")]
        public int BackupBatteryInvalidAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 备份电池无效报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("backupBatteryInvalidAlarmTakePhotoTimeInterval")]
        public int BackupBatteryInvalidAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// IC卡故障模块报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("iCCardModuleFaultAlarmRecordTimeAfterBefore")]
        public int ICCardModuleFaultAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// IC卡故障模块报警抓拍照片数
        /// </summary>
        [JsonProperty("iCCardModuleFaultAlarmTakePhotoCount")]
        public int ICCardModuleFaultAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// IC卡故障模块报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("iCCardModuleFaultAlarmTakePhotoTimeInterval")]
        public int ICCardModuleFaultAlarmTakePhotoTimeInterval { get; set; }
    }

    /// <summary>
    /// GNSS alarm group, sent under spParams. Several of its keys, such as
    /// overSpeedAlarmRecordTimeAfterBefore, shieldAlarmRecordTimeAfterBefore and
    /// pDriveAlarmRecordTimeAfterBefore, also appear in VehicleStatusParamsModel,
    /// VehicleFailureParamsModel or DrivingStatusParamsModel. They are separate properties on
    /// separate objects, so setting one here leaves the others unchanged. alarmEnabled and
    /// eventEnabled use 1 for on and 2 for off.
    /// </summary>
    public class GnssAlarmParamsModel
    {
        /// <summary>
        /// Shared alarm speed threshold key, as in the other groups.
        /// </summary>
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; }

        /// <summary>
        /// Prompt volume passed through unchanged.
        /// </summary>
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; }

        /// <summary>
        /// Photo resolution code, unchecked here.
        /// </summary>
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; }

        /// <summary>
        /// Video resolution code, unchecked here, followed by the two 1 or 2 switches that start at
        /// 0 in a new instance.
        /// </summary>
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; }

        /// <summary>
        /// 报警开关（开启为1，关闭为2）
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public int AlarmEnabled { get; set; }

        /// <summary>
        /// 事件开关（开启为1，关闭为2）
        /// </summary>
        [JsonProperty("eventEnabled")]
        public int EventEnabled { get; set; }

        /// <summary>
        /// 超速报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("overSpeedAlarmRecordTimeAfterBefore")]
        public int OverSpeedAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 超速报警抓拍照片数
        /// </summary>
        [JsonProperty("overSpeedAlarmTakePhotoCount")]
        public int OverSpeedAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 超速报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("overSpeedAlarmTakePhotoTimeInterval")]
        public int OverSpeedAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 紧急刹车报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("emergenceAlarmRecordTimeAfterBefore")]
        public int EmergenceAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 紧急刹车报警抓拍照片数
        /// </summary>
        [JsonProperty("emergenceAlarmTakePhotoCount")]
        public int EmergenceAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 紧急刹车报警抓拍照片间隔
        /// </summary>
        [JsonProperty("emergenceAlarmTakePhotoTimeInterval")]
        public int EmergenceAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 遮挡报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("shieldAlarmRecordTimeAfterBefore")]
        public int ShieldAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 遮挡报警抓拍照片数
        /// </summary>
        [JsonProperty("shieldAlarmTakePhotoCount")]
        public int ShieldAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 遮挡报警抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("shieldAlarmTakePhotoTimeInterval")]
        public int ShieldAlarmTakePhotoTimeInterval { get; set; }

        /// <summary>
        /// 疲劳驾驶报警录像时间：前N秒-后M秒
        /// </summary>
        [JsonProperty("pDriveAlarmRecordTimeAfterBefore")]
        public int PDriveAlarmRecordTimeAfterBefore { get; set; }

        /// <summary>
        /// 疲劳驾驶抓拍照片数
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoCount")]
        public int PDriveAlarmTakePhotoCount { get; set; }

        /// <summary>
        /// 疲劳驾驶抓拍照片间隔(秒)
        /// </summary>
        [JsonProperty("pDriveAlarmTakePhotoTimeInterval")]
        public int PDriveAlarmTakePhotoTimeInterval { get; set; }
    }

    #endregion
}
