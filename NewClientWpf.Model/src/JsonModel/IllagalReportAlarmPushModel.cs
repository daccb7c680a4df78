/*
 * Maps an illegal-report alarm push whose envelope has the event, device id and plate number, and
 * whose "data" object becomes IllagalReportParams. Renaming these classes or properties leaves the
 * wire format unchanged, because the JsonProperty strings fix the keys.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class IllagalReportAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd     { get; set; }
        [JsonProperty("devIdno")]
        public string DevId        { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo    { get; set; }
        [JsonProperty("data")]
        public IllagalReportParams IllagalReportData    { get; set; }
    }

    public class IllagalReportParams
    {
        [JsonProperty("alarmId")]
        public uint AlarmId           { get; set; }
        [JsonProperty("alarmState")]
        public int  AlarmState        { get; set; }
        [JsonProperty("alarmType")]
        public int AlarmType        { get; set; }
        [JsonProperty("alarmLevel")]
        public int AlarmLevel       { get; set; }
        /// <summary>
        /// Double, like the attachment payload and unlike the keyword and GNSS payloads, which use
        /// int.
        /// </summary>
        [JsonProperty("vehicleSpeed")]
        public double VehicleSpeed    { get; set; }
        [JsonProperty("vehicleAltitude")]
        public int VehicleAltitude  { get; set; }
        /// <summary>
        /// Unsigned here, together with Lnt, so only non-negative values fit.
        /// </summary>
        [JsonProperty("lat")]
        public uint Lat              { get; set; }
        [JsonProperty("lnt")]
        public uint Lnt               { get; set; }
        [JsonProperty("dateTime")]
        public string  AlarmTime      { get; set; }
        [JsonProperty("state")]
        public int State        { get; set; }
        /// <summary>
        /// Raw text, with no structure imposed by this class.
        /// </summary>
        [JsonProperty("extInfo")]
        public string ExtInfo       { get; set; }
    }
}
