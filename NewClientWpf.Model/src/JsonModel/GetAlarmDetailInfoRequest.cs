/*
 * Asks for one alarm's details by processId and main type. ProcessId is uint, so it cannot carry a
 * negative id and serializes as an unsigned number.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class GetAlarmDetailInfoRequest : RequestBaseModel
    {
        /// <summary>
        /// 报警唯一标识
        /// </summary>
        [JsonProperty("processId")]
        public uint ProcessId { get; set; }

        /// <summary>
        /// 主报警类型
        /// </summary>
        [JsonProperty("mainType")]
        public int MainType { get; set; }
    }
}
