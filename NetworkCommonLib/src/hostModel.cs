/*
 * Describes the host window the map embeds in: its handle, size, and left and top position.
 * InitSession serializes it into the Data of an EmbedMap message.
 */
using Newtonsoft.Json;

namespace NetworkCommonLib
{
    public class HostModel
    {
        [JsonProperty("HostHandle")]
        public int HostHandle { get; set; }

        [JsonProperty("HostHeight")]
        public double HostHeight { get; set; }

        [JsonProperty("HostWidth")]
        public double HostWidth { get; set; }

        [JsonProperty("Left")]
        public double Left { get; set; }

        [JsonProperty("Top")]
        public double Top { get; set; }
    }
}
