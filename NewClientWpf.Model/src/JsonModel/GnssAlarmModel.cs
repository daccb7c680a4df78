/*
 * Maps a GNSS alarm push: the envelope gives the event name, device id and plate number. Its
 * "data" object becomes GnssAlarmParams, which holds alarm id, state, type and level, over-speed
 * details, speed, altitude, position, time, a state word and an attachment count.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class GnssAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd     { get; set; }
        [JsonProperty("devIdno")]
        public string DevId        { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo    { get; set; }
        /// <summary>
        /// Null when "data" is absent from the message.
        /// </summary>
        [JsonProperty("data")]
        public GnssAlarmParams Gnss   { get; set; }
    }

    public class GnssAlarmParams
    {
        [JsonProperty("alarmId")]
        public uint AlarmId            { get; set; }
        [JsonProperty("alarmState")]
        public int  AlarmState         { get; set; }
        [JsonProperty("alarmType")]
        public int AlarmType         { get; set; }
        [JsonProperty("alarmLevel")]
        public int AlarmLevel        { get; set; }
        [JsonProperty("overSpeedType")]
        public int OverSpeedType     { get; set; }
        /// <summary>
        /// Like overSpeedType and speedLimitSpan, this is a plain integer copied from the message,
        /// and no limit check happens in this class.
        /// </summary>
        [JsonProperty("devMaxSpeed")]
        public int DevMaxSpeed       { get; set; }
        [JsonProperty("speedLimitSpan")]
        public int SpeedLimitSpan    { get; set; }
        [JsonProperty("vehicleSpeed")]
        public int VehicleSpeed      { get; set; }
        [JsonProperty("vehicleAltitude")]
        public int VehicleAltitude   { get; set; }
        [JsonProperty("lat")]
        public uint Lat               { get; set; }
        [JsonProperty("lnt")]
        public uint Lnt               { get; set; }
        /// <summary>
        /// Left as the raw "dateTime" text, and parsing is up to the reader.
        /// </summary>
        [JsonProperty("dateTime")]
        public string  AlarmTime       { get; set; }
        [JsonProperty("state")]
        public int State         { get; set; }
        [JsonProperty("attachFileNum")]
        public uint AttachFileNum { get; set; }
    }
}
