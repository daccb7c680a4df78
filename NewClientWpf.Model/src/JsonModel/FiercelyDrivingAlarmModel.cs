/*
 * Models an alarm push whose envelope keys match the other alarm push models.
 * FiercelyDrivingAlarmParams adds a time threshold and two alarm thresholds alongside speed,
 * altitude, position and attachment count. Values are mapped field by field with no conversion, so
 * the numbers keep whatever units the sender uses.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 急加速/急减速
    /// </summary>
    public class FiercelyDrivingAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd { get; set; }

        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }

        [JsonProperty("data")]
        public FiercelyDrivingAlarmParams FiercelyDriving { get; set; }
    }

    public class FiercelyDrivingAlarmParams
    {
        [JsonProperty("alarmId")]
        public uint AlarmId { get; set; }

        [JsonProperty("alarmState")]
        public int AlarmState { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        /// <summary>
        /// TimeThreshold, AlarmThreshold1 and AlarmThreshold2 are plain ints copied from the
        /// message; nothing here compares them with VehicleSpeed.
        /// </summary>
        [JsonProperty("timeThreshold")]
        public int TimeThreshold { get; set; }

        [JsonProperty("alarmThreshold1")]
        public int AlarmThreshold1 { get; set; }

        [JsonProperty("alarmThreshold2")]
        public int AlarmThreshold2 { get; set; }

        [JsonProperty("vehicleSpeed")]
        public int VehicleSpeed { get; set; }

        [JsonProperty("vehicleAltitude")]
        public int VehicleAltitude { get; set; }

        [JsonProperty("lat")]
        public uint Lat { get; set; }

        [JsonProperty("lnt")]
        public uint Lnt { get; set; }

        [JsonProperty("dateTime")]
        public string AlarmTime { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }

        /// <summary>
        /// AttachFileNum is uint, so a negative count in the JSON makes deserialization throw.
        /// </summary>
        [JsonProperty("attachFileNum")]
        public uint AttachFileNum { get; set; }
    }
}
