using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Removes every voice keyword from terminals ("a,b").
    /// </summary>
    public class ClearDevKeyWordsRequest : RequestBaseModel
    {
        [JsonProperty("devIds")]
        public string DevIds { get; set; }
    }
}
