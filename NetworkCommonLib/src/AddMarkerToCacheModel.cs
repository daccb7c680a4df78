/*
 * JSON payload pairing a marker id with its handle, under the same names.
 */
using Newtonsoft.Json;

namespace NetworkCommonLib
{
    public class AddMarkerToCacheModel
    {
        [JsonProperty("MarkerId")]
        public int MarkerId { get; set; }

        [JsonProperty("MarkerHandle")]
        public int MarkerHandle { get; set; }
    }
}
