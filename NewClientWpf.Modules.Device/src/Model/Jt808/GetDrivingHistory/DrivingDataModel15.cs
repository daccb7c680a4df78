using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 定时速度状态日志
	/// </summary>
	public class DrivingDataModel15
	{
		/// <summary>
		/// Details starts as an empty list rather than null, so callers can add to it or loop over
		/// it without a null check.
		/// </summary>
		public DrivingDataModel15()
		{
			Details = new List<DrivingDataModel15Detail>();
		}

		/// <summary>
		/// 速度状态
		/// </summary>
		public string SpeedState { get; set; }

		/// <summary>
		/// 开始时间
		/// </summary>
		public string StartTime { get; set; }

		/// <summary>
		/// 结束时间
		/// </summary>
		public string EndTime { get; set; }

		/// <summary>
		/// 开始时行驶记录速度
		/// </summary>
		public string StartRecordSpeed { get; set; }

		/// <summary>
		/// 开始时参考车速
		/// </summary>
		public string StartRefSpeed { get; set; }

		/// <summary>
		/// 详细
		/// </summary>
		public List<DrivingDataModel15Detail> Details { get; set; }
	}
}
