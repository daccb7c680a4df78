/*
 * Adds a "paramId" string to the inherited query parameter fields for serialization.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class GetSpecifiedParamRequest : QueryParamModel
    {
        [JsonProperty("paramId")]
        public string ParamId { get; set; }
    }
}
