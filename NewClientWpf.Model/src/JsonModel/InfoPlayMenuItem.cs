/*
 * One information-on-demand menu entry: a type string and the text shown for it.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class InfoPlayMenuItem
    {
        [JsonProperty("infoType")]
        public string InfoType { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }
    }
}
