namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 实时时钟记录
	/// </summary>
	public class DrivingDataModel02
	{
		/// <summary>
		/// 实时时间
		/// </summary>
		public string RealTime { get; set; }
	}
}
