/*
 * Driver information request whose only own field is the device id string under devIdnos.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class GetDriverInfoRequest : RequestBaseModel
    {
		[JsonProperty("devIdnos")]
		public string DevIds { get; set; }
    }
}
