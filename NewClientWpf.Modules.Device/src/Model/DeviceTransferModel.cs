using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// One vehicle of the tree handed to the tools (their DeviceDataModel).
    /// </summary>
    public class DeviceTransferModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("devIdNo")]
        public string DevId { get; set; }

        [JsonProperty("online")]
        public int Online { get; set; }

        [JsonProperty("plateIdNo")]
        public string DevName { get; set; }

        [JsonProperty("groupId")]
        public int GroupId { get; set; }

        [JsonProperty("icon")]
        public int DevIcon { get; set; }

        [JsonProperty("devType")]
        public int DevType { get; set; }
    }
}
