namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	///     驾驶员驾驶起止记录
	/// </summary>
	public class DrivingDataModel11
	{
		/// <summary>
		///     从业资格证编码
		/// </summary>
		public string DriverLicense { get; set; }

		/// <summary>
		///     开始时间
		/// </summary>
		public string StartTime { get; set; }

		/// <summary>
		///     结束时间
		/// </summary>
		public string EndTime { get; set; }

		/// <summary>
		///     开始时间经度
		/// </summary>
		public double StartLongitude { get; set; }

		/// <summary>
		///     开始时间纬度
		/// </summary>
		public double StartLatitude { get; set; }

		/// <summary>
		///     开始时间高度
		/// </summary>
		public string StartAltitude { get; set; }

		/// <summary>
		///     结束时间经度
		/// </summary>
		public double EndLongitude { get; set; }

		/// <summary>
		///     结束时间纬度
		/// </summary>
		public double EndLatitude { get; set; }

		/// <summary>
		///     结束时间高度
		/// </summary>
		public string EndAltitude { get; set; }
	}
}
