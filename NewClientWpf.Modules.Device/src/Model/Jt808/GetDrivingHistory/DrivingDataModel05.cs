namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	///     车辆信息记录
	/// </summary>
	public class DrivingDataModel05
	{
		/// <summary>
		///     VIN码
		/// </summary>
		public string VinCode { get; set; }

		/// <summary>
		///     车牌号码
		/// </summary>
		public string PlateNo { get; set; }

		/// <summary>
		///     车牌分类
		/// </summary>
		public string PlateType { get; set; }
	}
}
