/*
 * Binds a pushed alarm message in two levels: the envelope names the event, device and plate, and
 * its nested "data" object fills BsdAlarmParams. Every numeric value keeps the raw integer that
 * was sent; nothing is converted or validated.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
	public class BsdAlarmPushModel
	{
		[JsonProperty("event")]
		public string EventCmd
		{
			get;
			set;
		}

		[JsonProperty("devIdno")]
		public string DevId
		{
			get;
			set;
		}

		[JsonProperty("plateIdNo")]
		public string VehicleNo
		{
			get;
			set;
		}

		[JsonProperty("data")]
		public BsdAlarmParams Bsd
		{
			get;
			set;
		}
	}

	public class BsdAlarmParams
	{
		[JsonProperty("alarmId")]
		public uint AlarmId
		{
			get;
			set;
		}

		[JsonProperty("alarmState")]
		public int AlarmState
		{
			get;
			set;
		}

		[JsonProperty("alarmType")]
		public int AlarmType
		{
			get;
			set;
		}

		[JsonProperty("alarmLevel")]
		public int AlarmLevel
		{
			get;
			set;
		}

		[JsonProperty("vehicleSpeed")]
		public int VehicleSpeed
		{
			get;
			set;
		}

		[JsonProperty("vehicleAltitude")]
		public int VehicleAltitude
		{
			get;
			set;
		}

		/// <summary>
		/// Lat and Lnt are unsigned integers, so they cannot hold fractional degrees or negative
		/// values; any scaling is left to the reader.
		/// </summary>
		[JsonProperty("lat")]
		public uint Lat
		{
			get;
			set;
		}

		[JsonProperty("lnt")]
		public uint Lnt
		{
			get;
			set;
		}

		[JsonProperty("dateTime")]
		public string AlarmTime
		{
			get;
			set;
		}

		[JsonProperty("state")]
		public int State
		{
			get;
			set;
		}

		[JsonProperty("attachFileNum")]
		public uint AttachFileNum
		{
			get;
			set;
		}
	}
}
