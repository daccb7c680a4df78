namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 行驶时长采集记录
	/// </summary>
	public class DrivingDataModel13
	{
		/// <summary>
		/// 记录的时间
		/// </summary>
		public string Time { get; set; }

		/// <summary>
		/// 事件标记
		/// </summary>
		public string EventType { get; set; }
	}
}
