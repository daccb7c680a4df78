using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Active-safety alarm push ("peripheralActiveSafeAlarmNotify"); "data" carries the details.
    /// </summary>
    public class ActiveSafeAlarmPushModel
    {
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("data")]
        public ActiveSafeAlarmParams ActiveSafe { get; set; }
    }
}
