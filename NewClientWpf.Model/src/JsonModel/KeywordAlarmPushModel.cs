/*
 * Maps a keyword alarm push whose envelope has the event, device id and plate number, and whose
 * "data" object becomes KeywordAlarmParams. Its fields match the GNSS alarm payload, except that
 * an "extInfo" string takes the place of the over-speed fields.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class KeywordAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd     { get; set; }
        [JsonProperty("devIdno")]
        public string DevId        { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo    { get; set; }
        [JsonProperty("data")]
        public KeywordAlarmParams Keyword   { get; set; }
    }

    public class KeywordAlarmParams
    {
        [JsonProperty("alarmId")]
        public uint AlarmId            { get; set; }
        [JsonProperty("alarmState")]
        public int  AlarmState         { get; set; }
        [JsonProperty("alarmType")]
        public int AlarmType         { get; set; }
        [JsonProperty("alarmLevel")]
        public int AlarmLevel        { get; set; }
        /// <summary>
        /// The property is named ExtraInfo while the JSON key is "extInfo", and code must use the
        /// property name.
        /// </summary>
        [JsonProperty("extInfo")]
        public string ExtraInfo          { get; set; }
        [JsonProperty("vehicleSpeed")]
        public int VehicleSpeed      { get; set; }
        [JsonProperty("vehicleAltitude")]
        public int VehicleAltitude   { get; set; }
        [JsonProperty("lat")]
        public uint Lat               { get; set; }
        [JsonProperty("lnt")]
        public uint Lnt               { get; set; }
        [JsonProperty("dateTime")]
        public string  AlarmTime       { get; set; }
        [JsonProperty("state")]
        public int State         { get; set; }
        /// <summary>
        /// Unsigned count of files attached to the alarm; an absent key leaves it at 0.
        /// </summary>
        [JsonProperty("attachFileNum")]
        public uint AttachFileNum { get; set; }
    }
}
