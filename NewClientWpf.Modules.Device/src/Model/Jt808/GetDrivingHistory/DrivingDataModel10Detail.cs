namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 一秒钟位置信息记录详细
	/// </summary>
	public class DrivingDataModel10Detail
	{
		/// <summary>
		///  时间
		/// </summary>
		public string Time { get; set; }

		/// <summary>
		/// 速度
		/// </summary>
		public string Speed { get; set; }

		/// <summary>
		/// 状态信号
		/// </summary>
		public string StatusSignal { get; set; }
	}
}
