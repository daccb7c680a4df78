/*
 * JSON shapes for tire-pressure pushes: an alarm push holds one alarm under "data", a status push
 * holds a list, and a SuBiao status push holds a single item. All three share the event, device
 * and plate keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /*胎压异常推送*/
    public class TpmsAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd { get; set; }
        [JsonProperty("devIdno")]
        public string DevId { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }
        [JsonProperty("data")]
        public TpmsAlarmParams Tpms { get; set; }
    }

    public class TpmsAlarmParams
    {
        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }
        [JsonProperty("alarmState")]
        public int AlarmState { get; set; }
        [JsonProperty("alarmDesc")]
        public string AlarmDesc { get; set; }
        /// <summary>
        /// Lat and lnt are whole numbers exactly as sent; no scaling to degrees happens here.
        /// </summary>
        [JsonProperty("lat")]
        public int Lat { get; set; }
        [JsonProperty("lnt")]
        public int Lnt { get; set; }
        /// <summary>
        /// The alarm time stays a string, so it is not parsed during deserialization.
        /// </summary>
        [JsonProperty("dateTime")]
        public string AlarmTime { get; set; }

    }


    /*胎压状态推送*/
    public class TpmsStatusPushModel
    {
        [JsonProperty("event")]
        public string EventCmd { get; set; }
        [JsonProperty("devIdno")]
        public string DevId { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }
        /// <summary>
        /// Data is a list here, unlike the SuBiao push, so a JSON object under "data" fails to
        /// deserialize into it.
        /// </summary>
        [JsonProperty("data")]
        public List<TpmsStatusParams> Tpms { get; set; }
    }

    public class SuBiaoTpmsStatusPushModel
    {
        [JsonProperty("event")]
        public string EventCmd { get; set; }
        [JsonProperty("devIdno")]
        public string DevId { get; set; }
        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }
        [JsonProperty("data")]
        public SuBiaoTpmsStatusParams Tpms { get; set; }
    }
}
