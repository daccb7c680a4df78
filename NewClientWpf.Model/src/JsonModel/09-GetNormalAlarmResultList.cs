/*
 * Paged reply for an alarm result list. Newtonsoft fills the total count and current page, then
 * turns each element of the data array into a row. Each row carries the device, alarm type and
 * level, speed, altitude, a nested location, the time, the vehicle state and the handling fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model.JsonModel
{
	public class GetAlarmResultListResultModel : ResponseBaseModel
    {
		[JsonProperty("total")]
		public int TotalCount { get; set; }

		[JsonProperty("curPage")]
		public int CurPage { get; set; }
		
		[JsonProperty("data")]
		public List<GetAlarmResultListPagedData> Datas { get; set; }
	}

	public class GetAlarmResultListPagedData
	{
		[JsonProperty("processId")]
		public uint ProcessId { get; set; }

		[JsonProperty("devIdno")]
		public string DevId { get; set; }

		[JsonProperty("mainType")]
		public int MainType { get; set; }

		[JsonProperty("alarmType")]
		public int AlarmType { get; set; }

		[JsonProperty("alarmLevel")]
		public int AlarmLevel { get; set; }

		[JsonProperty("speed")]
		public int Speed { get; set; }

		[JsonProperty("altitude")]
		public int Altitude { get; set; }

		[JsonProperty("loc")]
		public AlarmLocate Location { get; set; }

		[JsonProperty("datetime")]
		public string AlarmTime { get; set; }

		[JsonProperty("state")]
		public int VehicleStatus { get; set; }

		[JsonProperty("handlePerson")]
		public string HandlePerson { get; set; }

		[JsonProperty("handleWay")]
		public string HandleWay { get; set; }

		/// <summary>
		/// Has no JsonProperty attribute, so Newtonsoft matches it by its own property name, and a
		/// reply without such a key leaves it at 0.
		/// </summary>
		public uint HandleOperation { get; set; }

		[JsonProperty("result")]
		public int HandleStatus { get; set; }

        [JsonProperty("unifiedType")]
        public int unifiedType { get; set; }
	}

	/// <summary>
	/// Read from the row's loc object, with both coordinates as integers under lng and lat.
	/// </summary>
	public class AlarmLocate
	{
        [JsonProperty("lng")]
        public int Lng { get; set; }

        [JsonProperty("lat")]
        public int Lat { get; set; }
	}
}
