using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Asks terminals ("a,b") for their voice keyword list.
    /// </summary>
    public class QueryDevKeyWordsRequest : RequestBaseModel
    {
        [JsonProperty("devIds")]
        public string DevIds { get; set; }
    }
}
