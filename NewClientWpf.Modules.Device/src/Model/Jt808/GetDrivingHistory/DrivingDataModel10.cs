using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 一秒钟位置信息记录
	/// </summary>
	public class DrivingDataModel10
	{
		/// <summary>
		/// Details starts as an empty list rather than null, so callers can add to it or loop over
		/// it without a null check. A record with no detail rows serializes as an empty list.
		/// </summary>
		public DrivingDataModel10()
		{
			Details = new List<DrivingDataModel10Detail>();
		}

		/// <summary>
		/// 终止时间
		/// </summary>
		public string EndTime { get; set; }

		/// <summary>
		/// 从业资格证编码
		/// </summary>
		public string DriverLicense { get; set; }

		/// <summary>
		/// 终止时瞬时速度
		/// </summary>
		public string EndSpeed { get; set; }

		/// <summary>
		/// 终止时状态信号
		/// </summary>
		public string EndSignal { get; set; }

		/// <summary>
		/// 终止时经度
		/// </summary>
		public double Longitude { get; set; }

		/// <summary>
		/// 终止时纬度
		/// </summary>
		public double Latitude { get; set; }

		/// <summary>
		/// 终止时高度
		/// </summary>
		public string Altitude { get; set; }

		/// <summary>
		/// 详细
		/// </summary>
		public List<DrivingDataModel10Detail> Details { get; set; }
	}
}
