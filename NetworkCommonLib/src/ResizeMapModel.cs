/*
 * JSON payload giving the host handle and the new height and width for a map resize, with the
 * sizes as doubles.
 */
using Newtonsoft.Json;

namespace NetworkCommonLib
{
    public class ResizeMapModel
    {
        /// <summary>
        ///     地图句柄
        /// </summary>
        [JsonProperty("HostHandle")]
        public int HostHandle { get; set; }


        /// <summary>
        ///     新高度
        /// </summary>
        [JsonProperty("NewHeight")]
        public double NewHeight { get; set; }

        /// <summary>
        ///     新宽度
        /// </summary>
        [JsonProperty("NewWidth")]
        public double NewWidth { get; set; }
    }
}
