/*
 * Media query request: device ids, media type, channel, event type and the start and end time
 * strings go out under their JSON keys, and Delete is written as JSON true or false.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
	public class GetMediaModel : RequestBaseModel
	{
		[JsonProperty("devIdnos")]
		public string DevIdnos { get; set; }

		[JsonProperty("mediaType")]
		public int MediaType { get; set; }

		[JsonProperty("channel")]
		public int Channel { get; set; }

		[JsonProperty("eventType")]
		public int EventType { get; set; }

		[JsonProperty("startTime")]
		public string StartTime { get; set; }

		[JsonProperty("endTime")]
		public string EndTime { get; set; }

		[JsonProperty("delete")]
		public bool Delete { get; set; }
	}
}
