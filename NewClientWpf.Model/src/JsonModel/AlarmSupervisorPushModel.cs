/*
 * Holds one supervision push message read with Newtonsoft.Json, mapping the sender's camelCase
 * keys onto differently named C# properties. Nothing is parsed or checked here, so times stay as
 * the strings received, and missing keys leave properties at null or 0.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class AlarmSupervisorPushModel
    {
        [JsonProperty("platCmd")]
        public string Cmd { get; set; }

        /// <summary>
        /// Declared unsigned, so a negative value or one above 32 bits under this key makes
        /// deserialization fail.
        /// </summary>
        [JsonProperty("crc32")]
        public uint Crc32 { get; set; }

        [JsonProperty("plateIdNo")]
        public string PlateNo { get; set; }

        [JsonProperty("plateColor")]
        public int PlateColor { get; set; }

        /// <summary>
        /// 报警来源
        /// </summary>
        [JsonProperty("alarmSrc")]
        public int AlarmSrc { get; set; }

        /// <summary>
        /// 报警类型
        /// </summary>
        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmTime")]
        public string AlarmTime { get; set; }

        [JsonProperty("supervisorId")]
        public uint SupervisorId { get; set; }

        [JsonProperty("supervisorStopTime")]
        public string SupervisorStopTime { get; set; }

        [JsonProperty("supervisorLevel")]
        public int SupervisorLevel { get; set; }

        [JsonProperty("supervisorPeople")]
        public string SupervisorPeople { get; set; }

        [JsonProperty("supervisorTele")]
        public string SupervisorTel { get; set; }

        [JsonProperty("supervisorEmail")]
        public string SupervisorEmail { get; set; }
    }
}
