namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	///     参数修改记录
	/// </summary>
	public class DrivingDataModel04
	{
		/// <summary>
		///     当前时间
		/// </summary>
		public string CurrentTime { get; set; }

		/// <summary>
		///     脉冲系数
		/// </summary>
		public string PulseFactor { get; set; }
	}
}
