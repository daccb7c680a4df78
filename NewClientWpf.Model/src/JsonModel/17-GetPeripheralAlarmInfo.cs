/*
 * Request and reply shapes for peripheral alarm queries. The request carries device ids, main
 * type, sub type, level, a date range, a handling-result filter and paging. Every reply type
 * extends GetPeripheralAlarmResultModel, which holds status, message, main type, total and current
 * page, and adds one list bound to the same data key. The caller therefore chooses the record type
 * by picking which subclass to deserialize into. Each record class shown inherits the download
 * URL, address, port and handling fields from CommonPeripheralDataModel, so those keys sit flat in
 * every record object beside the record's own keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
	public class GetPeripheralAlarmRequestModel : RequestBaseModel
	{
		[JsonProperty("devIdnos")]
		public string DevIds { get; set; }  

		[JsonProperty("mainType")]
		public int MainType { get; set; }

        [JsonProperty("subType")]
        public int SubType { get; set; }

        [JsonProperty("level")]
        public int Level { get; set; }

		[JsonProperty("startDate")]
		public string StartTime { get; set; }  

		[JsonProperty("endDate")]
		public string EndTime { get; set; }

		/// <summary>
		/// Sent as a string under result, while records return result as the integer HandleStatus.
		/// </summary>
		[JsonProperty("result")]
		public string HandleStatus { get; set; }

		[JsonProperty("page")]
		public int PageIndex { get; set; }

		[JsonProperty("count")]
		public int PageCount { get; set; }
	}

	/// <summary>
	/// Base for every peripheral alarm reply; it has no data member itself, so deserializing a
	/// reply into this class alone drops the records.
	/// </summary>
	public class GetPeripheralAlarmResultModel
	{
		[JsonProperty("status")]
		public int Status { get; set; }	

        [JsonProperty("message")]
        public string Message{ get; set; }

		/// <summary>
		/// Main type comes back as a string here, though the request sends it as an integer.
		/// </summary>
		[JsonProperty("mainType")]
		public string MainType { get; set; }

		[JsonProperty("total")]
		public int Total { get; set; }

		[JsonProperty("curPage")]
		public int CurPage { get; set; }
	}

	/// <summary>
	/// Each subclass binds the data array to a different element type under the same key, so a
	/// reply read into the wrong subclass maps keys onto the wrong fields; for example, key 5 is
	/// FrontSpeed in an ADAS record but FatigueLevel in a DSM record.
	/// </summary>
	public class GetPeripheralAdasAlarmResultModel : GetPeripheralAlarmResultModel
	{
		[JsonProperty("data")]
		public List<AdasDataModel> AdasRecords { get; set; }
	}

	public class GetPeripheralDsmAlarmResultModel : GetPeripheralAlarmResultModel
	{
		[JsonProperty("data")]
		public List<DsmDataModel> DsmRecords { get; set; }
	}

	public class GetPeripheralBsdAlarmResultModel : GetPeripheralAlarmResultModel
	{
		[JsonProperty("data")]
		public List<BsdDataModel> BsdRecords { get; set; }
	}

	public class GetPeripheralGnssAlarmResultModel : GetPeripheralAlarmResultModel
	{
		[JsonProperty("data")]
		public List<GnssDataModel> GnssRecords { get; set; }
	}

	public class GetPeripheralMonitorAlarmResultModel : GetPeripheralAlarmResultModel
	{
		[JsonProperty("data")]
		public List<MonitorDataModel> MonitorRecords { get; set; }
	}

	public class GetPeripheralJt808AlarmResultModel : GetPeripheralAlarmResultModel
	{
		[JsonProperty("data")]
		public List<Jt808DataModel> Jt808Records { get; set; }
	}

	public class GetPeripheralFiercelyDriveAlarmResultModel : GetPeripheralAlarmResultModel
	{
		[JsonProperty("data")]
		public List<FiercelyDriveDataModel> FiercelyDriveRecords { get; set; }
	}

	public class GetPeripheralActiveSafeAlarmResultModel : GetPeripheralAlarmResultModel
	{
		[JsonProperty("data")]
		public List<ActiveSafeDataModel> ActiveSafeRecords { get; set; }
	}

    public class GetSuBiaoPeripheralTpmsAlarmResultModel : GetPeripheralAlarmResultModel
    {
        [JsonProperty("data")]
        public List<SuBiaoTpmsDataModel> TpmsRecords { get; set; }
    }

    public class GetPeripheralFaceRecognitionAlarmResultModel : GetPeripheralAlarmResultModel
    {
        [JsonProperty("data")]
        public List<FaceRecognitionModel> FaceRecognitionRecords { get; set; }
    }

    public class GetPeripheralBlackListMatchingResultModel : GetPeripheralAlarmResultModel
    {
        [JsonProperty("data")]
        public List<BlackListMatchingDataModel> BlackListMatchingRecords { get; set; }
    }

    public class GeReportIllegallyAlarmResultModel : GetPeripheralAlarmResultModel
    {
        [JsonProperty("data")]
        public List<IllegallyReportModel> IllegallyReportRecords { get; set; }
    }

    public class GetWeightLimitAlarmResultModel : GetPeripheralAlarmResultModel
    {
        [JsonProperty("data")]
        public List<WeightLimitDataModel> WeightLimts { get; set; }
    }

    public class GetKeywordAlarmResultModel : GetPeripheralAlarmResultModel
    {
        [JsonProperty("data")]
        public List<KeywordDataModel> KeywordAlarms { get; set; }
    }

    #region 高级驾驶辅助

    /// <summary>
    /// Keyword alarm record that uses named keys, unlike the ADAS, DSM, BSD and GNSS records; its
    /// fields match WeightLimitDataModel and HeightLimitDataModel key for key.
    /// </summary>
    public class KeywordDataModel : CommonPeripheralDataModel
    {
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("alarmId")]
        public uint AlarmId { get; set; }

        [JsonProperty("ukey")]
        public string UniqueId { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        [JsonProperty("vehicleSpeed")]
        public int Speed { get; set; }

        [JsonProperty("vehicleAltitude")]
        public int Altitude { get; set; }

        [JsonProperty("lat")]
        public int Latitude { get; set; }

        /// <summary>
        /// Longitude is read from the key lnt, not lng as in AlarmLocate, so a reply that uses lng
        /// leaves this at 0.
        /// </summary>
        [JsonProperty("lnt")]
        public int Longitude { get; set; }

        [JsonProperty("dateTime")]
        public string AlarmTime { get; set; }

        [JsonProperty("state")]
        public int VehicleStatus { get; set; }

        /// <summary>
        /// Kept as a raw string, with any structure inside it left to the reader.
        /// </summary>
        [JsonProperty("extInfo")]
        public string ExtInfo { get; set; }
    }

    /// <summary>
    /// Weight limit record with the same named keys as KeywordDataModel; only the class, and so the
    /// list that holds it, differs.
    /// </summary>
    public class WeightLimitDataModel : CommonPeripheralDataModel
    {
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("alarmId")]
        public uint AlarmId { get; set; }

        [JsonProperty("ukey")]
        public string UniqueId { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        [JsonProperty("vehicleSpeed")]
        public int Speed { get; set; }

        [JsonProperty("vehicleAltitude")]
        public int Altitude { get; set; }

        [JsonProperty("lat")]
        public int Latitude { get; set; }

        /// <summary>
        /// Uses the same lnt key as KeywordDataModel.
        /// </summary>
        [JsonProperty("lnt")]
        public int Longitude { get; set; }

        [JsonProperty("dateTime")]
        public string AlarmTime { get; set; }

        [JsonProperty("state")]
        public int VehicleStatus { get; set; }

        [JsonProperty("extInfo")]
        public string ExtInfo { get; set; }
    }

    public class GetHeightLimitAlarmResultModel : GetPeripheralAlarmResultModel
    {
        [JsonProperty("data")]
        public List<HeightLimitDataModel> HeightLimts { get; set; }
    }

    /// <summary>
    /// Height limit record, key for key the same as the keyword and weight limit records.
    /// </summary>
    public class HeightLimitDataModel : CommonPeripheralDataModel
    {
        [JsonProperty("devIdno")]
        public string DevId { get; set; }

        [JsonProperty("alarmId")]
        public uint AlarmId { get; set; }

        [JsonProperty("ukey")]
        public string UniqueId { get; set; }

        [JsonProperty("alarmType")]
        public int AlarmType { get; set; }

        [JsonProperty("alarmLevel")]
        public int AlarmLevel { get; set; }

        [JsonProperty("vehicleSpeed")]
        public int Speed { get; set; }

        [JsonProperty("vehicleAltitude")]
        public int Altitude { get; set; }

        [JsonProperty("lat")]
        public int Latitude { get; set; }

        /// <summary>
        /// Also read from lnt.
        /// </summary>
        [JsonProperty("lnt")]
        public int Longitude { get; set; }

        [JsonProperty("dateTime")]
        public string AlarmTime { get; set; }

        [JsonProperty("state")]
        public int VehicleStatus { get; set; }

        [JsonProperty("extInfo")]
        public string ExtInfo { get; set; }
    }

    /// <summary>
    /// Base of every peripheral record. Its keys are read from the same JSON object as the
    /// subclass's keys, and Newtonsoft rejects two members bound to one key, so subclasses must not
    /// reuse url, ip, port, handlePerson, handleWay, result or processId.
    /// </summary>
    public class CommonPeripheralDataModel
    {
        [JsonProperty("url")]
        public string DownloadUrl { get; set; }

        [JsonProperty("ip")]
        public string IpAddr { get; set; }

        [JsonProperty("port")]
        public int Port { get; set; }

        [JsonProperty("handlePerson")]
        public string HandlePerson { get; set; }

        [JsonProperty("handleWay")]
        public string HandleWay { get; set; }

        [JsonProperty("result")]
        public int HandleStatus { get; set; }

        /// <summary>
        /// Unsigned, like the process id in the alarm list rows.
        /// </summary>
        [JsonProperty("processId")]
        public uint ProcessId { get; set; }
    }

	/// <summary>
	/// ADAS record keyed by the numbers 1 to 16 instead of names. The number, not the declaration
	/// order, decides the field, so keys 12 and 13 fill Latitude and Longitude even though
	/// Longitude is declared first.
	/// </summary>
	public class AdasDataModel : CommonPeripheralDataModel
	{
		[JsonProperty("1")]
		public string DevId { get; set; }

		[JsonProperty("2")]
		public uint AlarmId { get; set; }

		[JsonProperty("3")]
		public int AlarmType { get; set; }

		[JsonProperty("4")]
		public int AlarmLevel { get; set; }

		/// <summary>
		/// Keys 5 to 9 hold the ADAS-specific values, so the shared vehicle speed moves to key 10.
		/// </summary>
		[JsonProperty("5")]
		public int FrontSpeed { get; set; }

		[JsonProperty("6")]
		public int FrontDistance { get; set; }

		[JsonProperty("7")]
		public int DeviateType { get; set; }

		[JsonProperty("8")]
		public int LaneMarkType { get; set; }

		[JsonProperty("9")]
		public int LaneMarkData { get; set; }

		[JsonProperty("10")]
		public int Speed { get; set; }

		[JsonProperty("11")]
		public int Altitude { get; set; }

		[JsonProperty("13")]
		public int Longitude { get; set; }

		[JsonProperty("12")]
		public int Latitude { get; set; }

		[JsonProperty("14")]
		public string AlarmTime { get; set; }

		[JsonProperty("15")]
		public int VehicleStatus { get; set; }

		/// <summary>
		/// Key 16 holds the unique id, which the named-key records read from ukey.
		/// </summary>
		[JsonProperty("16")]
		public string UniqueId { get; set; }
	}

	/// <summary>
	/// DSM record on the same numeric scheme but with one extra value at key 5, so speed is 6,
	/// latitude 8, longitude 9 and the unique id 12.
	/// </summary>
	public class DsmDataModel : CommonPeripheralDataModel
	{
		[JsonProperty("1")]
		public string DevId { get; set; }

		[JsonProperty("2")]
		public uint AlarmId { get; set; }

		[JsonProperty("3")]
		public int AlarmType { get; set; }

		[JsonProperty("4")]
		public int AlarmLevel { get; set; }

		[JsonProperty("5")]
		public int FatigueLevel { get; set; }

		[JsonProperty("6")]
		public int Speed { get; set; }

		[JsonProperty("7")]
		public int Altitude { get; set; }

		[JsonProperty("9")]
		public int Longitude { get; set; }

		[JsonProperty("8")]
		public int Latitude { get; set; }

		[JsonProperty("10")]
		public string AlarmTime { get; set; }

		[JsonProperty("11")]
		public int VehicleStatus { get; set; }

		[JsonProperty("12")]
		public string UniqueId { get; set; }
	}

	/// <summary>
	/// BSD record with no type-specific numbered value: speed is key 5, latitude 7, longitude 8,
	/// time 9, state 10 and the unique id 11.
	/// </summary>
	public class BsdDataModel : CommonPeripheralDataModel
	{
		[JsonProperty("1")]
		public string DevId { get; set; }

		[JsonProperty("2")]
		public uint AlarmId { get; set; }

		[JsonProperty("3")]
		public int AlarmType { get; set; }

		[JsonProperty("4")]
		public int AlarmLevel { get; set; }

		[JsonProperty("5")]
		public int Speed { get; set; }

		[JsonProperty("6")]
		public int Altitude { get; set; }

		[JsonProperty("8")]
		public int Longitude { get; set; }

		[JsonProperty("7")]
		public int Latitude { get; set; }

		[JsonProperty("9")]
		public string AlarmTime { get; set; }

		[JsonProperty("10")]
		public int VehicleStatus { get; set; }

		[JsonProperty("11")]
		public string UniqueId { get; set; }
	}

	/// <summary>
	/// GNSS record numbered exactly as BsdDataModel for keys 1 to 11, plus four named keys for
	/// overspeed details, so one JSON object mixes numeric and named keys.
	/// </summary>
	public class GnssDataModel : CommonPeripheralDataModel
	{
		[JsonProperty("1")]
		public string DevId { get; set; }

		[JsonProperty("2")]
		public uint AlarmId { get; set; }

		[JsonProperty("3")]
		public int AlarmType { get; set; }

		[JsonProperty("4")]
		public int AlarmLevel { get; set; }

		[JsonProperty("5")]
		public int Speed { get; set; }

		[JsonProperty("6")]
		public int Altitude { get; set; }

		[JsonProperty("8")]
		public int Longitude { get; set; }

		[JsonProperty("7")]
		public int Latitude { get; set; }

		[JsonProperty("9")]
		public string AlarmTime { get; set; }

		[JsonProperty("10")]
		public int VehicleStatus { get; set; }

		[JsonProperty("11")]
		public string UniqueId { get; set; }

		[JsonProperty("overSpeedType")]
		public int OverSpeedType { get; set; }

		[JsonProperty("devMaxSpeed")]
		public int DevMaxSpeed { get; set; }

		[JsonProperty("speedLimitSpan")]
		public int SpeedLimitSpan { get; set; }

		/// <summary>
		/// The alarmState key is separate from the vehicle state at key 10.
		/// </summary>
		[JsonProperty("alarmState")]
		public int AlarmState { get; set; }
	}
    #endregion
}
