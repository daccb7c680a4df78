/*
 * Sends an int enable flag and an int interval for the devices named in the single DevIds string
 * under "devIdnos".
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class SetCanIntervalRequest : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }
        [JsonProperty("enable")]
        public int Enable { get; set; }
        [JsonProperty("interval")]
        public int Interval { get; set; }
    }
}
