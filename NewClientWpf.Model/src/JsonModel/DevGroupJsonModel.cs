/*
 * Binds one device group entry with an integer id, a name and an integer parentId, all kept as
 * sent.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
	public class DevGroupJsonModel
	{
		[JsonProperty("id")]
		public int Id
		{
			get;
			set;
		}

		[JsonProperty("name")]
		public string Name
		{
			get;
			set;
		}

		[JsonProperty("parentId")]
		public int ParentId
		{
			get;
			set;
		}
	}
}
