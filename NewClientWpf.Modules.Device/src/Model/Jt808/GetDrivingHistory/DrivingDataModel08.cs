namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 状态量记录
	/// </summary>
	public class DrivingDataModel08
	{
		/// <summary>
		/// 信号时间
		/// </summary>
		public string SignalTime { get; set; }

		/// <summary>
		/// 车辆信号平均速度
		/// </summary>
		public string SignalAvgSpeed { get; set; }

		/// <summary>
		/// 状态信号
		/// </summary>
		public string StatusSignal { get; set; }
	}
}
