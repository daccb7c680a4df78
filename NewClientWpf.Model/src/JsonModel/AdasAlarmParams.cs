using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// ADAS alarm details, as DsmAlarmParams with the lane departure type and road sign type of
    /// the ADAS alarm.
    /// </summary>
    public class AdasAlarmParams
    {
        [JsonProperty("alarmId")]
        public uint AlarmId { get; set; }

        [JsonProperty("alarmState")]
        public int AlarmState { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        [JsonProperty("deviateType")]
        public int OffsetType { get; set; }

        [JsonProperty("roadSignType")]
        public int RoadSignType { get; set; }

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
