/*
 * Request for OBU and card information; its only own field is the device id string.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class GetObuAndCardInfoRequest : RequestBaseModel
    {
		[JsonProperty("devIdnos")]
		public string DevIds { get; set; }
    }
}
