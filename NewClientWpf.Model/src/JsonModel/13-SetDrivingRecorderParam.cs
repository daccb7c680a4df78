/*
 * Shapes for setting driving recorder parameters: the request carries device ids and a params
 * object, which is typed as SetDrivingRecorderParamJsonModel rather than
 * DrivingRecorderParamJsonModel.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
	public class SetDrivingRecorderParamRequest : RequestBaseModel
	{
		[JsonProperty("devIdnos")]
		public string DevIds { get; set; }

		[JsonProperty("params")]
		public SetDrivingRecorderParamJsonModel Params { get; set; }
    }

	/// <summary>
	/// Holds the recorder's unique code in two forms, a Base64 string and the structured
	/// UniqueRecorderCode object, beside plate, VIN, sequence number, pulse coefficient and first
	/// install time.
	/// </summary>
	public class DrivingRecorderParamJsonModel
	{
		[JsonProperty("recorderUniqueCodeBase64")]
		public string RecorderUniqueCodeBase64 { get; set; }

		[JsonProperty("recorderUniqueCode")]
		public UniqueRecorderCode RecorderUniqueCode { get; set; }

		[JsonProperty("plateIdNo")]
		public string PlateIdNo { get; set; }

		[JsonProperty("plateIdNoType")]
		public string PlateIdNoType { get; set; }

		[JsonProperty("vin")]
		public string Vin { get; set; }

		[JsonProperty("seqNo")]
		public string SeqNo { get; set; }

		/// <summary>
		/// Sent as a JSON number, while the other recorder values here are strings.
		/// </summary>
		[JsonProperty("pulseCoefficient")]
		public int PulseCoefficient { get; set; }

		[JsonProperty("firstInstallTime")]
		public string FirstInstallTime { get; set; }
	}

	public class UniqueRecorderCode
	{
		[JsonProperty("mfShortName")]
		public string MfShortName { get; set; }
		
		[JsonProperty("pmShortName")]
		public string PmShortName { get; set; }

		[JsonProperty("productSN")]
		public string ProductSn { get; set; }

		[JsonProperty("mfName")]
		public string MfName { get; set; }

		[JsonProperty("productModel")]
		public string ProductModel { get; set; }

		/// <summary>
		/// Maps the JSON key date, not a key named after the property.
		/// </summary>
		[JsonProperty("date")]
		public string CreateDate { get; set; }
	}

	/// <summary>
	/// Differs from DrivingRecorderParamJsonModel by adding flag and salt and by holding the unique
	/// code only as its Base64 string; this is the type the request's params key serializes.
	/// </summary>
	public class SetDrivingRecorderParamJsonModel
	{
		[JsonProperty("flag")]
		public int Flag { get; set; }

		[JsonProperty("recorderUniqueCodeBase64")]
		public string RecorderUniqueCodeBase64 { get; set; }

		[JsonProperty("plateIdNo")]
		public string PlateIdNo { get; set; }

		[JsonProperty("plateIdNoType")]
		public string PlateIdNoType { get; set; }

		[JsonProperty("vin")]
		public string Vin { get; set; }

		[JsonProperty("seqNo")]
		public string SeqNo { get; set; }

		[JsonProperty("pulseCoefficient")]
		public int PulseCoefficient { get; set; }

		[JsonProperty("firstInstallTime")]
		public string FirstInstallTime { get; set; }

		[JsonProperty("salt")]
		public string Salt { get; set; }
	}
}
