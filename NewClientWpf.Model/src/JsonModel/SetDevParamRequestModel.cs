/*
 * Generic request envelopes that serialize any parameter object T under "parameters".
 * SetDevParamRequestModel sends device ids as "devIdnos", while RequestTestModel uses "devIdno"
 * for the same property name.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class SetDevParamRequestModel<T> : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }
        [JsonProperty("parameters")]
        public T Params { get; set; }
    }

    public class RequestTestModel<T>:RequestBaseModel
    {
        [JsonProperty("devIdno")]
        public string DevIds { get; set; }
        [JsonProperty("parameters")]
        public T Params { get; set; }
    }
}
