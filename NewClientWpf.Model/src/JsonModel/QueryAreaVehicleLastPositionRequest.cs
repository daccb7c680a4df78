/*
 * Request for the last known positions of vehicles inside a longitude/latitude box, filtered by
 * device IDs and online state. The four bounds are plain doubles, and nothing here checks that
 * each minimum is below its maximum.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class QueryAreaVehicleLastPositionRequest : RequestBaseModel
    {
        /// <summary>
        ///   多个ID号用分号隔开
        /// </summary>
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        /// <summary>
        ///   0：全部，1：在线，2：离线
        /// </summary>
        [JsonProperty("bOnline")]
        public int Online { get; set; }

        /// <summary>
        ///   最小经度
        /// </summary>
        [JsonProperty("minLon")]
        public double MinLongitude { get; set; }

        /// <summary>
        ///   最大经度
        /// </summary>
        [JsonProperty("maxLon")]
        public double MaxLongitude { get; set; }

        /// <summary>
        ///   最小纬度
        /// </summary>
        [JsonProperty("minLat")]
        public double MinLatitude { get; set; }

        /// <summary>
        ///   最大纬度
        /// </summary>
        [JsonProperty("maxLat")]
        public double MaxLatitude { get; set; }
    }
}
