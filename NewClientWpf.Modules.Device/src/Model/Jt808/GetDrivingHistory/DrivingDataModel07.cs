namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	///     产品信息记录
	/// </summary>
	public class DrivingDataModel07
	{
		/// <summary>
		///     厂商ID
		/// </summary>
		public string ManufactureCcc { get; set; }

		/// <summary>
		///     产品型号
		/// </summary>
		public string ProductModel { get; set; }

		/// <summary>
		///     产品生产日期
		/// </summary>
		public string ProductDate { get; set; }

		/// <summary>
		///     设备生产序列号
		/// </summary>
		public string ProductSn { get; set; }
	}
}
