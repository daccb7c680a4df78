/*
 * Holds a supervision push message shaped like AlarmSupervisorPushModel. It shares that model's
 * command, checksum, plate, time and supervisor keys. It identifies the alarm by platform id,
 * source data type and serial number instead of by alarm source, type and supervisor id.
 * Deserializing a message into the wrong one of the two classes leaves the properties that are not
 * shared at null or 0, because Newtonsoft ignores unknown keys by default.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class Jt2019AlarmSupervisorPushModel
    {
        [JsonProperty("platCmd")]
        public string Cmd { get; set; }

        [JsonProperty("crc32")]
        public uint Crc32 { get; set; }

        /// <summary>
        /// The JSON key is plateIdNo, not the property name, so renaming the property is harmless
        /// but changing the key string stops it matching incoming messages.
        /// </summary>
        [JsonProperty("plateIdNo")]
        public string PlateNo { get; set; }

        [JsonProperty("plateColor")]
        public int PlateColor { get; set; }

        /// <summary>
        /// 平台id
        /// </summary>
        [JsonProperty("platformId")]
        public string PlatformId { get; set; }

        /// <summary>
        /// 报警时间
        /// </summary>
        [JsonProperty("alarmTime")]
        public string AlarmTime { get; set; }

        /// <summary>
        /// 报警/事件来源
        /// </summary>
        [JsonProperty("alarmSrcDataType")]
        public int AlarmSrcDataType { get; set; }

        /// <summary>
        /// 报警/事件编号
        /// </summary>
        [JsonProperty("serialNumber")]
        public uint SerialNumber { get; set; }

        /// <summary>
        /// 督办截止时间
        /// </summary>
        [JsonProperty("supervisorStopTime")]
        public string SupervisorStopTime { get; set; }

        /// <summary>
        /// 督办级别
        /// </summary>
        [JsonProperty("supervisorLevel")]
        public int SupervisorLevel { get; set; }

        /// <summary>
        /// 被督办人
        /// </summary>
        [JsonProperty("supervisorPeople")]
        public string SupervisorPeople { get; set; }

        /// <summary>
        /// 被督办人电话
        /// </summary>
        [JsonProperty("supervisorTele")]
        public string SupervisorTel { get; set; }

        /// <summary>
        /// 被督办人邮箱
        /// </summary>
        [JsonProperty("supervisorEmail")]
        public string SupervisorEmail { get; set; }
    }
}
