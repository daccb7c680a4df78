/*
 * Maps device and group lists by DataContract, so Json.NET and DataContractJsonSerializer bind
 * only the DataMember members, under their given names. The constructors pre-create data and both
 * lists, which helps only where constructors run: Json.NET calls them, DataContractJsonSerializer
 * does not.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NewClientWpf.Model.JsonModel
{
	[DataContract]
	public class DeviceObjDataModel
	{
		public DeviceObjDataModel()
		{
			data = new DeviceObjModel();
		}

		[DataMember(Name = "data")]
		public DeviceObjModel data { get; set; }

		[DataMember(Name = "result")]
		public int result { get; set; }
	}

	[DataContract]
	public class DeviceObjModel
	{
		public DeviceObjModel()
		{
			devices = new List<Device>();
			groups = new List<Group>();
		}

		[DataMember(Name = "devices")]
		public List<Device> devices { get; set; }

		[DataMember(Name = "groups")]
		public List<Group> groups { get; set; }
	}
}
