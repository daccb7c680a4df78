using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Removes the keywords with the given ids ("1,4") from terminals ("a,b").
    /// </summary>
    public class DeleteDevKeyWordsRequest : RequestBaseModel
    {
        [JsonProperty("devIds")]
        public string DevIds { get; set; }

        [JsonProperty("ids")]
        public string Ids { get; set; }
    }
}
