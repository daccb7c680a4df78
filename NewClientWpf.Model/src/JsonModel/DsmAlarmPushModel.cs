/*
 * Describes a pushed alarm as an envelope of event, devIdno and plateIdNo, with the alarm details
 * nested under data in DsmAlarmParams. Nothing is initialized, so a message without data leaves
 * Dsm null, and any missing key keeps its default: null for strings and zero for numbers.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 疲劳驾驶报警
    /// </summary>
    public class DsmAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd { get; set; }

        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }

        [JsonProperty("data")]
        public DsmAlarmParams Dsm { get; set; }
    }

    public class DsmAlarmParams
    {
        /// <summary>
        /// AlarmId is uint, so ids above int.MaxValue still fit.
        /// </summary>
        [JsonProperty("alarmId")]
        public uint AlarmId { get; set; }

        [JsonProperty("alarmState")]
        public int AlarmState { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        [JsonProperty("fatiguedStrength")]
        public int FatiguedStrength { get; set; }

        [JsonProperty("vehicleSpeed")]
        public int VehicleSpeed { get; set; }

        [JsonProperty("vehicleAltitude")]
        public int VehicleAltitude { get; set; }

        /// <summary>
        /// Lat and Lnt are uint, so the JSON must hold non-negative whole numbers within uint range
        /// or deserialization throws.
        /// </summary>
        [JsonProperty("lat")]
        public uint Lat { get; set; }

        [JsonProperty("lnt")]
        public uint Lnt { get; set; }

        [JsonProperty("dateTime")]
        public string AlarmTime { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }

        [JsonProperty("attachFileNum")]
        public uint AttachFileNum { get; set; }
    }
}
