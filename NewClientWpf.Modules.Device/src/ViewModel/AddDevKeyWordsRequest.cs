using System.Collections.Generic;
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Adds (or overwrites by id) voice keywords on terminals ("a,b").
    /// </summary>
    public class AddDevKeyWordsRequest : RequestBaseModel
    {
        [JsonProperty("devIds")]
        public string DevIds { get; set; }

        [JsonProperty("keywords")]
        public List<KeyWordItem> KeyWords { get; set; }
    }
}
