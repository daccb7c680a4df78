/*
 * Request bodies for reading fence settings from a device, both built on SetAreaRequestModel.
 * QueryDeviceFenceModel carries a marker type, fence count, fence ID and circle fence data. The
 * Jt2019 variant carries the same first three fields without fence data.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class QueryDeviceFenceModel : SetAreaRequestModel
    {
        ///// <summary>
        ///// 5表示电子围栏，1表示路线，2表示矩形，3表示多边形
        ///// </summary>
        [JsonProperty("markerType")]
        public byte MarkerType { get; set; }

        /// <summary>
        /// 围栏个数，最大5个
        /// </summary>
        [JsonProperty("fenceCount")]
        public int FenceCount { get; set; }

        /// <summary>
        /// 围栏ID表示修改哪一个围栏，如果修改固定围栏，则这个为0
        /// </summary>
        [JsonProperty("fenceId")]
        public uint FenceId { get; set; }

        /// <summary>
        /// 这个数据暂时只有圆形围栏
        /// </summary>
        [JsonProperty("fenceData")]
        public QueryDeviceFenceResultDate_Circle FenceData { get; set; }

        public QueryDeviceFenceModel()
        {
            // Pre-creating this object, whose own constructor creates its fenceData list, lets
            // callers add fences without null checks.
            FenceData = new QueryDeviceFenceResultDate_Circle();
        }
    }

    /// <summary>
    /// Uses the same keys as QueryDeviceFenceModel minus "fenceData", so its JSON never includes
    /// fence data.
    /// </summary>
    public class Jt2019QueryDeviceFenceRequest : SetAreaRequestModel
    {
        [JsonProperty("markerType")]
        public byte MarkerType { get; set; }

        /// <summary>
        /// 围栏个数
        /// </summary>
        [JsonProperty("fenceCount")]
        public int FenceCount { get; set; }

        /// <summary>
        /// 围栏ID
        /// </summary>
        [JsonProperty("fenceId")]
        public uint FenceId { get; set; }
    }
}
