using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// One sent face of the history JSON.
    /// </summary>
    public class PassenagerModelItem
    {
        [JsonProperty("ID")]
        public int ID { get; set; }
        [JsonProperty("DevIDNO")]
        public string DevIDNO { get; set; }
        [JsonProperty("FaceId")]
        public string FaceId { get; set; }
        [JsonProperty("faceHttpUrl")]
        public string faceHttpUrl { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("UpdateTime")]
        public string UpdateTime { get; set; }
        [JsonProperty("UserName")]
        public string UserName { get; set; }
        [JsonProperty("status")]
        public int Status { get; set; }
    }
}
