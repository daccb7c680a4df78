namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	///     驾驶证记录
	/// </summary>
	public class DrivingDataModel01
	{
		/// <summary>
		///     从业资格证编码
		/// </summary>
		public string DriverLicense { get; set; }
	}
}
