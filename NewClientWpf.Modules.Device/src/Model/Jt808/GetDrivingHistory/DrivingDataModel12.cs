namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 事故疑点记录
	/// </summary>
	public class DrivingDataModel12
	{
		/// <summary>
		/// 记录的时间
		/// </summary>
		public string Time { get; set; }

		/// <summary>
		/// 驾驶员代码
		/// </summary>
		public string DriverLicense { get; set; }

		/// <summary>
		/// 事件标记
		/// </summary>
		public string EventType { get; set; }
	}
}
