namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 记录仪里程记录
	/// </summary>
	public class DrivingDataModel03
	{
		/// <summary>
		/// 实时时间
		/// </summary>
		public string RealTime { get; set; }

		/// <summary>
		/// 记录仪安装时间
		/// </summary>
		public string InstallTime { get; set; }

		/// <summary>
		/// 记录仪总里程
		/// </summary>
		public double TotalMileage { get; set; }

		/// <summary>
		/// 车辆原始里程
		/// </summary>
		public double OriginalMileage { get; set; }
	}
}
