/*
 * Holds ADAS parameter sets for three variants named Yue, Jing and Ji, plus wrapper classes that
 * nest each set under its own top-level JSON key. The Yue and Ji sets are flat lists of integer
 * settings that share the same keys, with Yue adding four pCarAisle entries. The Jing set instead
 * groups its settings into four JingAlarmParamsBaseModel sub-objects. Each wrapper creates its
 * inner set in its constructor, so a freshly built wrapper already serializes a complete block of
 * default values that callers can fill field by field.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// No field has a constructor default, so any key missing from the JSON leaves 0. A reader
    /// cannot tell a missing setting from one set to 0.
    /// </summary>
    public class YueAdasParamsModel
    {
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; }
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; }
        [JsonProperty("activeTakePhotoStrategy")]
        public int ActiveTakePhotoStrategy { get; set; }
        [JsonProperty("activeTakePhotoTimeInterval")]
        public int ActiveTakePhotoTimeInterval { get; set; }
        [JsonProperty("activeTakePhotoDistance")]
        public int ActiveTakePhotoDistance { get; set; }
        [JsonProperty("activeTakePhotoCountPerTimes")]
        public int ActiveTakePhotoCountPerTimes { get; set; }
        [JsonProperty("activeTakePhotoPerTimeInterval")]
        public int ActiveTakePhotoPerTimeInterval { get; set; }
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; }
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; }
        /// <summary>
        /// AlarmEnabled and EventEnabled are uint, unlike the int fields around them. A negative
        /// JSON number cannot be converted to uint and makes deserialization throw, while values
        /// above int.MaxValue, which an int field would reject, are accepted here.
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public uint AlarmEnabled { get; set; }
        [JsonProperty("eventEnabled")]
        public uint EventEnabled { get; set; }
        /// <summary>
        /// Each alarm group below repeats a pattern of threshold, record-time, photo-count and
        /// photo-interval keys. Every key is declared separately, so adding a group means adding
        /// each key with its exact spelling.
        /// </summary>
        [JsonProperty("barriersAlarmThresholdDistance")]
        public int BarriersAlarmThresholdDistance { get; set; }
        [JsonProperty("barriersAlarmThresholdLevelSpeed")]
        public int BarriersAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("barriersAlarmRecordTimeAfterBefore")]
        public int BarriersAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("barriersAlarmTakePhotoCount")]
        public int BarriersAlarmTakePhotoCount { get; set; }
        [JsonProperty("barriersAlarmTakePhotoTimeInterval")]
        public int BarriersAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("fCLanesAlarmJudgeTimes")]
        public int FCLanesAlarmJudgeTimes { get; set; }
        [JsonProperty("fCLanesAlarmJudgeCount")]
        public int FCLanesAlarmJudgeCount { get; set; }
        [JsonProperty("fCLanesAlarmThresholdLevelSpeed")]
        public int FCLanesAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("fCLanesAlarmRecordTimeAfterBefore")]
        public int FCLanesAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("fCLanesAlarmTakePhotoCount")]
        public int FCLanesAlarmTakePhotoCount { get; set; }
        [JsonProperty("fCLanesAlarmTakePhotoTimeInterval")]
        public int FCLanesAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("lanesOffsetAlarmThresholdLevelSpeed")]
        public int LanesOffsetAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("lanesOffsetAlarmRecordTimeAfterBefore")]
        public int LanesOffsetAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("lanesOffsetAlarmTakePhotoCount")]
        public int LanesOffsetAlarmTakePhotoCount { get; set; }
        [JsonProperty("lanesOffsetAlarmTakePhotoTimeInterval")]
        public int LanesOffsetAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("fCollisionAlarmThresholdTime")]
        public int FCollisionAlarmThresholdTime { get; set; }
        [JsonProperty("fCollisionAlarmThresholdLevelSpeed")]
        public int FCollisionAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("fCollisionAlarmRecordTimeAfterBefore")]
        public int FCollisionAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("fCollisionAlarmTakePhotoCount")]
        public int FCollisionAlarmTakePhotoCount { get; set; }
        [JsonProperty("fCollisionAlarmTakePhotoTimeInterval")]
        public int FCollisionAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("pCollisionAlarmThresholdTime")]
        public int PCollisionAlarmThresholdTime { get; set; }
        /// <summary>
        /// This key uses "EnabledThresholdSpeed" where the other groups use "ThresholdLevelSpeed".
        /// It must be kept as written for the value to bind.
        /// </summary>
        [JsonProperty("pCollisionAlarmEnabledThresholdSpeed")]
        public int PCollisionAlarmEnabledThresholdSpeed { get; set; }
        [JsonProperty("pCollisionAlarmRecordTimeAfterBefore")]
        public int PCollisionAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("pCollisionAlarmTakePhotoCount")]
        public int PCollisionAlarmTakePhotoCount { get; set; }
        [JsonProperty("pCollisionAlarmTakePhotoTimeInterval")]
        public int PCollisionAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("vDMonitorAlarmThresholdDistance")]
        public int VDMonitorAlarmThresholdDistance { get; set; }
        [JsonProperty("vDMonitorAlarmThresholdLevelSpeed")]
        public int VDMonitorAlarmThresholdLevelSpeed { get; set; }
        /// <summary>
        /// The distance and speed keys above start with "vDMonitor", while the record and photo
        /// keys here start with "vDTCMonitor". Each binds only under its own spelling, so the
        /// prefixes must not be unified.
        /// </summary>
        [JsonProperty("vDTCMonitorAlarmRecordTimeAfterBefore")]
        public int VDTCMonitorAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("vDTCMonitorAlarmTakePhotoCount")]
        public int VDTCMonitorAlarmTakePhotoCount { get; set; }
        [JsonProperty("vDTCMonitorAlarmTakePhotoTimeInterval")]
        public int VDTCMonitorAlarmTakePhotoTimeInterval { get; set; }
        /// <summary>
        /// The lane mark group has only photo count and interval fields, with no threshold speed or
        /// record time entries.
        /// </summary>
        [JsonProperty("laneMarkIDTakePhotoCount")]
        public int LaneMarkIDTakePhotoCount { get; set; }
        [JsonProperty("laneMarkIDTakePhotoTimeInterval")]
        public int LaneMarkIDTakePhotoTimeInterval { get; set; }
        [JsonProperty("solidLineChangeAlarmThresholdLevelSpeed")]
        public int SolidLineChangeAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("solidLineChangeAlarmRecordTimeAfterBefore")]
        public int SolidLineChangeAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("solidLineChangeAlarmTakePhotoCount")]
        public int SolidLineChangeAlarmTakePhotoCount { get; set; }
        [JsonProperty("solidLineChangeAlarmTakePhotoTimeInterval")]
        public int SolidLineChangeAlarmTakePhotoTimeInterval { get; set; }
        /// <summary>
        /// These four pCarAisle fields exist only in the Yue set, because JiAdasParamsModel stops
        /// at the solid line change group. With default settings, pCarAisle keys read into
        /// JiAdasParamsModel are silently dropped.
        /// </summary>
        [JsonProperty("pCarAisleAlarmThresholdLevelSpeed")]
        public int PCarAisleAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("pCarAisleAlarmRecordTimeAfterBefore")]
        public int PCarAisleAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("pCarAisleAlarmTakePhotoCount")]
        public int PCarAisleAlarmTakePhotoCount { get; set; }
        [JsonProperty("pCarAisleAlarmTakePhotoTimeInterval")]
        public int PCarAisleAlarmTakePhotoTimeInterval { get; set; }
    }

    /// <summary>
    /// Unlike the flat Yue and Ji sets, this set nests four alarm groups, each a
    /// JingAlarmParamsBaseModel under its own "jing..." key.
    /// </summary>
    public class JingAdasParamsModel
    {
        /// <summary>
        /// Creating all four groups up front keeps them non-null. For example, reading
        /// {"jingLaneDepartureParams":{...}} fills only LaneDepartureParams in place, and the other
        /// three remain default instances instead of null. Serializing a new instance writes all
        /// four keys.
        /// </summary>
        public JingAdasParamsModel()
        {
            FrontCollisionParams = new JingAlarmParamsBaseModel();
            VehicleTooCloseParams = new JingAlarmParamsBaseModel();
            LaneDepartureParams = new JingAlarmParamsBaseModel();
            PedestrianCollisionParams = new JingAlarmParamsBaseModel();
        }

        /// <summary>
        /// The C# names drop the "jing" prefix that the JSON keys carry.
        /// </summary>
        [JsonProperty("jingFrontCollisionParams")]
        public JingAlarmParamsBaseModel FrontCollisionParams { get; set; }
        [JsonProperty("jingVehicleTooCloseParams")]
        public JingAlarmParamsBaseModel VehicleTooCloseParams { get; set; }
        [JsonProperty("jingLaneDepartureParams")]
        public JingAlarmParamsBaseModel LaneDepartureParams { get; set; }
        [JsonProperty("jingPedestrianCollisionParams")]
        public JingAlarmParamsBaseModel PedestrianCollisionParams { get; set; }
    }

    /// <summary>
    /// Wraps the Jing set under the single key "jingADASParams", so the body serializes as
    /// {"jingADASParams":{"jingFrontCollisionParams":{...},...}}.
    /// </summary>
    public class SetJingAdasParamsModel
    {
        public SetJingAdasParamsModel()
        {
            // Pre-building AdasParams lets callers assign nested values such as
            // AdasParams.FrontCollisionParams directly, without a null check.
            AdasParams = new JingAdasParamsModel();
        }

        [JsonProperty("jingADASParams")]
        public JingAdasParamsModel AdasParams { get; set; }
    }

    /// <summary>
    /// The same wrapper shape for the flat Yue set, keyed "yueADASParams".
    /// </summary>
    public class SetYueAdasParamsModel
    {
        public SetYueAdasParamsModel()
        {
            AdasParams = new YueAdasParamsModel();
        }

        [JsonProperty("yueADASParams")]
        public YueAdasParamsModel AdasParams { get; set; }
    }

    /// <summary>
    /// Matches the Yue set key for key and type for type, minus the pCarAisle group, so the shared
    /// fields line up by name.
    /// </summary>
    public class JiAdasParamsModel
    {
        [JsonProperty("alarmJudgeThresholdSpeed")]
        public int AlarmJudgeThresholdSpeed { get; set; }
        [JsonProperty("alarmPromptVolume")]
        public int AlarmPromptVolume { get; set; }
        [JsonProperty("activeTakePhotoStrategy")]
        public int ActiveTakePhotoStrategy { get; set; }
        [JsonProperty("activeTakePhotoTimeInterval")]
        public int ActiveTakePhotoTimeInterval { get; set; }
        [JsonProperty("activeTakePhotoDistance")]
        public int ActiveTakePhotoDistance { get; set; }
        [JsonProperty("activeTakePhotoCountPerTimes")]
        public int ActiveTakePhotoCountPerTimes { get; set; }
        [JsonProperty("activeTakePhotoPerTimeInterval")]
        public int ActiveTakePhotoPerTimeInterval { get; set; }
        [JsonProperty("takePhotoResolution")]
        public int TakePhotoResolution { get; set; }
        [JsonProperty("videoRecordResolution")]
        public int VideoRecordResolution { get; set; }
        /// <summary>
        /// As in the Yue set, these two are uint rather than int, with the same effect on negative
        /// or very large values.
        /// </summary>
        [JsonProperty("alarmEnabled")]
        public uint AlarmEnabled { get; set; }
        [JsonProperty("eventEnabled")]
        public uint EventEnabled { get; set; }
        [JsonProperty("barriersAlarmThresholdDistance")]
        public int BarriersAlarmThresholdDistance { get; set; }
        [JsonProperty("barriersAlarmThresholdLevelSpeed")]
        public int BarriersAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("barriersAlarmRecordTimeAfterBefore")]
        public int BarriersAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("barriersAlarmTakePhotoCount")]
        public int BarriersAlarmTakePhotoCount { get; set; }
        [JsonProperty("barriersAlarmTakePhotoTimeInterval")]
        public int BarriersAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("fCLanesAlarmJudgeTimes")]
        public int FCLanesAlarmJudgeTimes { get; set; }
        [JsonProperty("fCLanesAlarmJudgeCount")]
        public int FCLanesAlarmJudgeCount { get; set; }
        [JsonProperty("fCLanesAlarmThresholdLevelSpeed")]
        public int FCLanesAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("fCLanesAlarmRecordTimeAfterBefore")]
        public int FCLanesAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("fCLanesAlarmTakePhotoCount")]
        public int FCLanesAlarmTakePhotoCount { get; set; }
        [JsonProperty("fCLanesAlarmTakePhotoTimeInterval")]
        public int FCLanesAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("lanesOffsetAlarmThresholdLevelSpeed")]
        public int LanesOffsetAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("lanesOffsetAlarmRecordTimeAfterBefore")]
        public int LanesOffsetAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("lanesOffsetAlarmTakePhotoCount")]
        public int LanesOffsetAlarmTakePhotoCount { get; set; }
        [JsonProperty("lanesOffsetAlarmTakePhotoTimeInterval")]
        public int LanesOffsetAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("fCollisionAlarmThresholdTime")]
        public int FCollisionAlarmThresholdTime { get; set; }
        [JsonProperty("fCollisionAlarmThresholdLevelSpeed")]
        public int FCollisionAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("fCollisionAlarmRecordTimeAfterBefore")]
        public int FCollisionAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("fCollisionAlarmTakePhotoCount")]
        public int FCollisionAlarmTakePhotoCount { get; set; }
        [JsonProperty("fCollisionAlarmTakePhotoTimeInterval")]
        public int FCollisionAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("pCollisionAlarmThresholdTime")]
        public int PCollisionAlarmThresholdTime { get; set; }
        [JsonProperty("pCollisionAlarmEnabledThresholdSpeed")]
        public int PCollisionAlarmEnabledThresholdSpeed { get; set; }
        [JsonProperty("pCollisionAlarmRecordTimeAfterBefore")]
        public int PCollisionAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("pCollisionAlarmTakePhotoCount")]
        public int PCollisionAlarmTakePhotoCount { get; set; }
        [JsonProperty("pCollisionAlarmTakePhotoTimeInterval")]
        public int PCollisionAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("vDMonitorAlarmThresholdDistance")]
        public int VDMonitorAlarmThresholdDistance { get; set; }
        [JsonProperty("vDMonitorAlarmThresholdLevelSpeed")]
        public int VDMonitorAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("vDTCMonitorAlarmRecordTimeAfterBefore")]
        public int VDTCMonitorAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("vDTCMonitorAlarmTakePhotoCount")]
        public int VDTCMonitorAlarmTakePhotoCount { get; set; }
        [JsonProperty("vDTCMonitorAlarmTakePhotoTimeInterval")]
        public int VDTCMonitorAlarmTakePhotoTimeInterval { get; set; }
        [JsonProperty("laneMarkIDTakePhotoCount")]
        public int LaneMarkIDTakePhotoCount { get; set; }
        [JsonProperty("laneMarkIDTakePhotoTimeInterval")]
        public int LaneMarkIDTakePhotoTimeInterval { get; set; }
        [JsonProperty("solidLineChangeAlarmThresholdLevelSpeed")]
        public int SolidLineChangeAlarmThresholdLevelSpeed { get; set; }
        [JsonProperty("solidLineChangeAlarmRecordTimeAfterBefore")]
        public int SolidLineChangeAlarmRecordTimeAfterBefore { get; set; }
        [JsonProperty("solidLineChangeAlarmTakePhotoCount")]
        public int SolidLineChangeAlarmTakePhotoCount { get; set; }
        [JsonProperty("solidLineChangeAlarmTakePhotoTimeInterval")]
        public int SolidLineChangeAlarmTakePhotoTimeInterval { get; set; }
    }

    /// <summary>
    /// The third wrapper, keyed "jiADASParams". Like the other two, it never writes a null block
    /// unless a caller assigns null to AdasParams.
    /// </summary>
    public class SetJiAdasParamsModel
    {
        public SetJiAdasParamsModel()
        {
            AdasParams = new JiAdasParamsModel();
        }

        [JsonProperty("jiADASParams")]
        public JiAdasParamsModel AdasParams { get; set; }
    }
}
