/*
 * Request body that inherits RequestBaseModel. Newtonsoft.Json writes each property under the
 * camel-case key in its JsonProperty attribute, so renaming a C# property leaves the serialized
 * key unchanged.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class TxtSendModel: RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIdnos { get; set; }
        [JsonProperty("textType1")]
        public int TextType1 { get; set; }
        [JsonProperty("textType2")]
        public int TextType2 { get; set; }
        [JsonProperty("textType3")]
        public int TextType3 { get; set; }
        [JsonProperty("textType4")]
        public int TextType4 { get; set; }
        [JsonProperty("content")]
        public string Content { get; set; }
    }
}
