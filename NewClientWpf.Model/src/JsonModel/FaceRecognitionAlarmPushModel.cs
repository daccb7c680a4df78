/*
 * Uses the same envelope as the other alarm pushes (event, devIdno, plateIdNo and a data object)
 * but nests FaceRecognitionParams. That class adds the person's name, gender, identity id and
 * match value to the common alarm fields. No member is initialized, so any key absent from the
 * JSON keeps its default: null for strings and the nested object, zero for numbers.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 人脸识别报警
    /// </summary>
    public class FaceRecognitionAlarmPushModel
    {
        [JsonProperty("event")]
        public string EventCmd { get; set; }

        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("plateIdNo")]
        public string VehicleNo { get; set; }

        [JsonProperty("data")]
        public FaceRecognitionParams FaceRecognition { get; set; }
    }

    public class FaceRecognitionParams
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
        /// Name and IdentityId stay null when the device omits them; the wire key matching is read
        /// into MatchRate.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("gender")]
        public int Gender { get; set; }

        [JsonProperty("identityId")]
        public string IdentityId { get; set; }

        [JsonProperty("matching")]
        public int MatchRate { get; set; }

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
