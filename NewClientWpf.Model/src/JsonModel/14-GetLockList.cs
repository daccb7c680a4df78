/*
 * Request for a paged lock list: the filter and paging values sit in a nested object that
 * Newtonsoft writes under the dataInfo key, not at the request's top level.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class GetLockListRequest : RequestBaseModel
    {
        [JsonProperty("dataInfo")]
        public GetLockListConditionModel Condition { get; set; }
    }

    public class GetLockListConditionModel
    {
        [JsonProperty("type")]
        public int DevType { get; set; }

        [JsonProperty("serialNumber")]
        public string SerialNum { get; set; }

        [JsonProperty("currentPage")]
        public int CurrentPage { get; set; }

        [JsonProperty("pageSize")]
        public int PageSize { get; set; }
    }
}
