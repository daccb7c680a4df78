using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// One group of the tree handed to the tools (their GroupDataModel).
    /// </summary>
    public class GroupTransferModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("parentId")]
        public int ParentId { get; set; }
    }
}
