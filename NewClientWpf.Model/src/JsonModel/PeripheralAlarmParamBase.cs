/*
 * Common fields of a peripheral alarm: ID, state, type and level, vehicle speed and altitude,
 * position, time, a state value and the number of attached files.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class PeripheralAlarmParamBase
    {
        [JsonProperty("alarmId")]
        public uint AlarmId { get; set; }

        [JsonProperty("alarmState")]
        public int AlarmState { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        [JsonProperty("vehicleSpeed")]
        public int VehicleSpeed { get; set; }

        [JsonProperty("vehicleAltitude")]
        public int VehicleAltitude { get; set; }

        /// <summary>
        /// Lat and Lnt arrive as unsigned integers, and nothing in this class converts them.
        /// </summary>
        [JsonProperty("lat")]
        public uint Lat { get; set; }

        /// <summary>
        /// The JSON key is "lnt", not "lng", so a reply using "lng" would leave this at 0.
        /// </summary>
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
