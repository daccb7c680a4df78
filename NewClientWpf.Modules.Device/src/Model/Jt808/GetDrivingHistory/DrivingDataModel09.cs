namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 十五分钟位置信息记录
	/// </summary>
	public class DrivingDataModel09
	{
		/// <summary>
		/// 时间
		/// </summary>
		public string Time { get; set; }

		/// <summary>
		/// 经度
		/// </summary>
		public double Longitude { get; set; }

		/// <summary>
		/// 纬度
		/// </summary>
		public double Latitude { get; set; }

		/// <summary>
		/// 高度
		/// </summary>
		public string Altitude { get; set; }

		/// <summary>
		/// 平均速度
		/// </summary>
		public string AvgSpeed { get; set; }
	}
}
