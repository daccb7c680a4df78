/*
 * Binds a reverse-geocoding reply whose status fields stay strings and whose "regeocode" object
 * gives the formatted address.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
	public class ClientAddressResolutionModel
	{
		public ClientAddressResolutionModel()
		{
			// Pre-created so Loaction.Formatted_address can be read when "regeocode" is absent; an
			// explicit null in the reply still replaces it.
			Loaction = new RegeocodeObj();
		}

		[JsonProperty("status")]
		public string Status
		{
			get;
			set;
		}

		[JsonProperty("info")]
		public string Info
		{
			get;
			set;
		}

		[JsonProperty("infocode")]
		public string InfoCode
		{
			get;
			set;
		}

		[JsonProperty("regeocode")]
		public RegeocodeObj Loaction
		{
			get;
			set;
		}
	}

	public class RegeocodeObj
	{
		[JsonProperty("formatted_address")]
		public string Formatted_address
		{
			get;
			set;
		}
	}
}
