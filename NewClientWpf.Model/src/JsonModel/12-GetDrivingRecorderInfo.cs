/*
 * Request for driving recorder information: device ids go out under devIdnos, and a nested
 * dataSegment object carries the standard year and the standard's modification order number.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
	public class GetDrivingRecorderInfoRequest : RequestBaseModel
	{
		[JsonProperty("devIdnos")]
		public string DevIds { get; set; }

		[JsonProperty("dataSegment")]
		public DataSegmentDataModel DataSegment { get; set; }
	}

	public class DataSegmentDataModel
	{
		[JsonProperty("stdYear")]
		public int StdYear { get; set; }

		[JsonProperty("stdModifyOrderNo")]
		public int StdModifyOrderNo { get; set; }
	}
}
