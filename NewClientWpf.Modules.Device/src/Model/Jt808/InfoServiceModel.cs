/*
 * Request model carrying an information type number and text content, serialized by Json.NET as
 * infoType and content.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class InfoServiceModel : RequestBaseModel
    {
        [JsonProperty("infoType")]
        public int InfoType { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }
    }
}
