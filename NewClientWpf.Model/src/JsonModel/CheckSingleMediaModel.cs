/*
 * A request body that names devices in one "devIdnos" string together with a media id and a flag,
 * serialized alongside the members inherited from RequestBaseModel.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
	public class CheckSingleMediaModel : RequestBaseModel
	{
		[JsonProperty("devIdnos")]
		public string DevIdnos
		{
			get;
			set;
		}

		[JsonProperty("mediaId")]
		public int MediaId
		{
			get;
			set;
		}

		[JsonProperty("flag")]
		public int Flag
		{
			get;
			set;
		}
	}
}
