namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 超时驾驶记录
	/// </summary>
	public class DrivingDataModel14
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
