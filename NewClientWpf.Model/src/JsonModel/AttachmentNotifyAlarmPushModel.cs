/*
 * Maps an attachment-notification push message with Newtonsoft.Json. The outer envelope has the
 * event name, device id, type, flag and plate number, and its "data" object is read into
 * AttachmentNotifyParams. The JsonProperty strings are the wire names, so properties can be
 * renamed but the attribute text must stay as sent.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class AttachmentNotifyAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd     { get; set; }
        [JsonProperty("devIdno")]
        public string DevId        { get; set; }
        [JsonProperty("type")]
        public int    Type         { get; set; }
        [JsonProperty("flag")]
        public int    Flag         { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo    { get; set; }
        /// <summary>
        /// Stays null when the message has no "data" member, so readers must check it before use.
        /// </summary>
        [JsonProperty("data")]
        public AttachmentNotifyParams AttachmentNotifyData { get; set; }
    }

    public class AttachmentNotifyParams
    {
        [JsonProperty("alarmId")]
        public uint AlarmId          { get; set; }
        [JsonProperty("alarmState")]
        public int  AlarmState       { get; set; }
        [JsonProperty("alarmType")]
        public int AlarmType         { get; set; }
        [JsonProperty("alarmLevel")]
        public int AlarmLevel        { get; set; }
        /// <summary>
        /// Typed double here, unlike the int speed in the GNSS and keyword payloads, so fractional
        /// speeds are kept.
        /// </summary>
        [JsonProperty("vehicleSpeed")]
        public double VehicleSpeed   { get; set; }
        [JsonProperty("vehicleAltitude")]
        public int VehicleAltitude   { get; set; }
        /// <summary>
        /// Signed int here, while the other push payloads use uint for "lat" and "lnt".
        /// </summary>
        [JsonProperty("lat")]
        public int Lat               { get; set; }
        [JsonProperty("lnt")]
        public int Lnt               { get; set; }
        /// <summary>
        /// Kept as the raw "dateTime" text; this model does no date parsing.
        /// </summary>
        [JsonProperty("dateTime")]
        public string  AlarmTime     { get; set; }
        [JsonProperty("state")]
        public int VehicleStatus     { get; set; }
        [JsonProperty("url")]
        public string Url            { get; set; }
        [JsonProperty("zipUrl")]
        public string ZipUrl         { get; set; }
        [JsonProperty("uniqueKey")]
        public string UniqueId       { get; set; }
        [JsonProperty("processId")]
        public uint ProcessId { get; set; }
    }
}
