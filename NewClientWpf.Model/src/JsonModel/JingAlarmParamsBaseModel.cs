/*
 * Holds three parallel groups of eleven alarm-handling settings, one group per check stage named
 * in the doc comments: pre-departure check failure (suffix 1), pre-operation check failure (suffix
 * 2) and post-operation self-check failure (suffix 3). Each group carries alarm level, volume,
 * mute mode, sound duration, video resolution, snapshot count, resolution and interval, and
 * suppression, judgment and trigger-interval thresholds. Each JSON key is the camel-case property
 * name with the same digit, so that digit alone picks the stage.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// All thirty-three settings are plain int with no range checks or defaults, so a key missing
    /// from the message reads as 0 and cannot be told apart from an explicit zero. Adding a setting
    /// to one stage means adding its 1, 2 and 3 versions with matching keys, so the groups stay
    /// parallel. Units, such as the unit of durations or intervals, are not stated here.
    /// </summary>
    public class JingAlarmParamsBaseModel
    {
        /// <summary>
        /// 出车前检查失败处理报警等级
        /// </summary>
        [JsonProperty("alarmLevel1")]
        public int AlarmLevel1 { get; set; }
        /// <summary>
        /// 出车前检查失败处理声音
        /// </summary>
        [JsonProperty("alarmVolume1")]
        public int AlarmVolume1 { get; set; }
        /// <summary>
        /// 出车前检查失败处理消音模式
        /// </summary>
        [JsonProperty("alarmMute1")]
        public int AlarmMute1 { get; set; }
        /// <summary>
        /// 出车前检查失败处理声音时长
        /// </summary>
        [JsonProperty("alarmDuration1")]
        public int AlarmDuration1 { get; set; }
        /// <summary>
        /// 出车前检查失败处理录像分辨率
        /// </summary>
        [JsonProperty("alarmVideoResolution1")]
        public int AlarmVideoResolution1 { get; set; }
        /// <summary>
        /// 出车前检查失败处理抓拍数量
        /// </summary>
        [JsonProperty("alarmPictureCount1")]
        public int AlarmPictureCount1 { get; set; }
        /// <summary>
        /// 出车前检查失败处理抓拍分辨率
        /// </summary>
        [JsonProperty("alarmPictureResolution1")]
        public int AlarmPictureResolution1 { get; set; }
        /// <summary>
        /// 出车前检查失败处理抓拍间隔时长
        /// </summary>
        [JsonProperty("alarmPictureInterval1")]
        public int AlarmPictureInterval1 { get; set; }
        /// <summary>
        /// 出车前检查失败报警抑制速度阈值
        /// </summary>
        [JsonProperty("alarmSuppressionSpeedThreshold1")]
        public int AlarmSuppressionSpeedThreshold1{get;set;}
        /// <summary>
        /// 出车前检查失败报警判定速度阈值
        /// </summary>
        [JsonProperty("alarmJudgmentSpeedThreshold1")]
        public int AlarmJudgmentSpeedThreshold1 { get; set; }
        /// <summary>
        /// 出车前检查失败报警触发间隔阈值
        /// </summary>
        [JsonProperty("alarmTriggerIntervalThreshold1")]
        public int AlarmTriggerIntervalThreshold1 { get; set; }

        /// <summary>
        /// 运营前检查失败处理报警等级
        /// </summary>
        [JsonProperty("alarmLevel2")]
        public int AlarmLevel2 { get; set; }
        /// <summary>
        /// 运营前检查失败处理声音
        /// </summary>
        [JsonProperty("alarmVolume2")]
        public int AlarmVolume2 { get; set; }
        /// <summary>
        /// 运营前检查失败处理消音模式
        /// </summary>
        [JsonProperty("alarmMute2")]
        public int AlarmMute2 { get; set; }
        /// <summary>
        /// 运营前检查失败处理声音时长
        /// </summary>
        [JsonProperty("alarmDuration2")]
        public int AlarmDuration2 { get; set; }
        /// <summary>
        /// 运营前检查失败处理录像分辨率
        /// </summary>
        [JsonProperty("alarmVideoResolution2")]
        public int AlarmVideoResolution2 { get; set; }
        /// <summary>
        /// 运营前检查失败处理抓拍数量
        /// </summary>
        [JsonProperty("alarmPictureCount2")]
        public int AlarmPictureCount2 { get; set; }
        /// <summary>
        /// 运营前检查失败处理抓拍分辨率
        /// </summary>
        [JsonProperty("alarmPictureResolution2")]
        public int AlarmPictureResolution2 { get; set; }
        /// <summary>
        /// 运营前检查失败处理抓拍间隔时长
        /// </summary>
        [JsonProperty("alarmPictureInterval2")]
        public int AlarmPictureInterval2 { get; set; }
        /// <summary>
        /// 运营前检查失败报警抑制速度阈值
        /// </summary>
        [JsonProperty("alarmSuppressionSpeedThreshold2")]
        public int AlarmSuppressionSpeedThreshold2 { get; set; }
        /// <summary>
        /// 运营前检查失败报警判定速度阈值
        /// </summary>
        [JsonProperty("alarmJudgmentSpeedThreshold2")]
        public int AlarmJudgmentSpeedThreshold2 { get; set; }
        /// <summary>
        /// 运营前检查失败报警触发间隔阈值
        /// </summary>
        [JsonProperty("alarmTriggerIntervalThreshold2")]
        public int AlarmTriggerIntervalThreshold2 { get; set; }

        /// <summary>
        /// 运营后自检失败处理报警等级
        /// </summary>
        [JsonProperty("alarmLevel3")]
        public int AlarmLevel3 { get; set; }
        /// <summary>
        /// 运营后自检失败处理声音
        /// </summary>
        [JsonProperty("alarmVolume3")]
        public int AlarmVolume3 { get; set; }
        /// <summary>
        /// 运营后自检失败处理消音模式
        /// </summary>
        [JsonProperty("alarmMute3")]
        public int AlarmMute3 { get; set; }
        /// <summary>
        /// 运营后自检失败处理声音时长
        /// </summary>
        [JsonProperty("alarmDuration3")]
        public int AlarmDuration3 { get; set; }
        /// <summary>
        /// 运营后自检失败处理录像分辨率
        /// </summary>
        [JsonProperty("alarmVideoResolution3")]
        public int AlarmVideoResolution3 { get; set; }
        /// <summary>
        /// 运营后自检失败处理抓拍数量
        /// </summary>
        [JsonProperty("alarmPictureCount3")]
        public int AlarmPictureCount3 { get; set; }
        /// <summary>
        /// 运营后自检失败处理抓拍分辨率
        /// </summary>
        [JsonProperty("alarmPictureResolution3")]
        public int AlarmPictureResolution3 { get; set; }
        /// <summary>
        /// 运营后自检失败处理抓拍间隔时长
        /// </summary>
        [JsonProperty("alarmPictureInterval3")]
        public int AlarmPictureInterval3 { get; set; }
        /// <summary>
        /// 运营后自检失败报警抑制速度阈值
        /// </summary>
        [JsonProperty("alarmSuppressionSpeedThreshold3")]
        public int AlarmSuppressionSpeedThreshold3 { get; set; }
        /// <summary>
        /// 运营后自检失败报警判定速度阈值
        /// </summary>
        [JsonProperty("alarmJudgmentSpeedThreshold3")]
        public int AlarmJudgmentSpeedThreshold3 { get; set; }
        /// <summary>
        /// 运营后自检失败报警触发间隔阈值
        /// </summary>
        [JsonProperty("alarmTriggerIntervalThreshold3")]
        public int AlarmTriggerIntervalThreshold3 { get; set; }

        
    }
}
