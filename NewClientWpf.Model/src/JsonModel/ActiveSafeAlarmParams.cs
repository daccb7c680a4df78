using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Active-safety alarm details: main type and sub type, with the Base64 extra information
    /// that PeripheralAlarmHelper.GetActiveSafeAlarmExtraInfo reads.
    /// </summary>
    public class ActiveSafeAlarmParams
    {
        [JsonProperty("alarmId")]
        public uint AlarmId { get; set; }

        [JsonProperty("alarmState")]
        public int AlarmState { get; set; }

        [JsonProperty("mainType")]
        public int MainType { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        [JsonProperty("lat")]
        public uint Lat { get; set; }

        [JsonProperty("lnt")]
        public uint Lnt { get; set; }

        [JsonProperty("dateTime")]
        public string AlarmTime { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }

        [JsonProperty("extInfo")]
        public string ExtInfo { get; set; }

        [JsonProperty("attachFileNum")]
        public uint AttachFileNum { get; set; }
    }
}
