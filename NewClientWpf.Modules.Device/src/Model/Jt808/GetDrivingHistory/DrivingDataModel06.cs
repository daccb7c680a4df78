namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 状态信号名称记录
	/// </summary>
	public class DrivingDataModel06
	{
		/// <summary>
		/// D0
		/// </summary>
		public string SignalNameD0 { get; set; }

		/// <summary>
		/// D1
		/// </summary>
		public string SignalNameD1 { get; set; }

		/// <summary>
		/// D2
		/// </summary>
		public string SignalNameD2 { get; set; }

		/// <summary>
		/// D3
		/// </summary>
		public string SignalNameD3 { get; set; }

		/// <summary>
		/// D4
		/// </summary>
		public string SignalNameD4 { get; set; }

		/// <summary>
		/// D5
		/// </summary>
		public string SignalNameD5 { get; set; }

		/// <summary>
		/// D6
		/// </summary>
		public string SignalNameD6 { get; set; }

		/// <summary>
		/// D7
		/// </summary>
		public string SignalNameD7 { get; set; }
	}
}
