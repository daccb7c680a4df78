namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 定时速度状态日志详细
	/// </summary>
	public class DrivingDataModel15Detail
	{
		/// <summary>
		/// 时间
		/// </summary>
		public string Time { get; set; }

		/// <summary>
		/// 行驶记录速度
		/// </summary>
		public string RecordSpeed { get; set; }

		/// <summary>
		/// 参考车速
		/// </summary>
		public string RefSpeed { get; set; }
	}
}
