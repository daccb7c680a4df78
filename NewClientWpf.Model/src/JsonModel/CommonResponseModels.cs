/*
 * Covers alarm confirmation: the request identifies an alarm by device string, queue serial number
 * and alarm type, and the reply's integer "result" is read into ConfirmAlarmResultModel without
 * interpretation.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
	public class ConfirmAlarmRequestModel : RequestBaseModel
	{
		/// <summary>
		/// 设备id
		/// </summary>
		[JsonProperty("devIdnos")]
		public string DevIds
		{
			get;
			set;
		}

		/// <summary>
		/// 报警队列序列号
		/// </summary>
		[JsonProperty("sn")]
		public uint AlarmSn
		{
			get;
			set;
		}


		/// <summary>
		/// 报警类型
		/// </summary>
		[JsonProperty("alarmType")]
		public int AlarmType
		{
			get;
			set;
		}
	}

	public class ConfirmAlarmResultModel
	{
		[JsonProperty("result")]
		public int Result
		{
			get;
			set;
		}
	}
}
