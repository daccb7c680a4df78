/*
 * Request for alarm state: device ids go under devIdnos and the query time goes as a string under
 * date.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class GetAlarmStateRequest : RequestBaseModel
    {
		[JsonProperty("devIdnos")]
		public string DevIds { get; set; }

		[JsonProperty("date")]
		public string QueryTime { get; set; }
    }
}
