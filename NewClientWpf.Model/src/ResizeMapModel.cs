/*
 * Json.NET shape for a map resize: an integer host handle plus a new height and width. The JSON
 * keys are identical to the property names.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model
{
    public class ResizeMapModel
    {
        [JsonProperty(propertyName: "HostHandle")]
        public int HostHandle { get; set; }

        [JsonProperty(propertyName: "NewHeight")]
        public double NewHeight { get; set; }

        [JsonProperty(propertyName: "NewWidth")]
        public double NewWidth { get; set; }
    }
}
