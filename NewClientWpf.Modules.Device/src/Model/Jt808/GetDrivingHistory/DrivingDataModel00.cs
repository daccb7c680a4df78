namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// 初始化记录
	/// </summary>
	public class DrivingDataModel00
	{
		/// <summary>
		/// 更改里程可申请时间
		/// </summary>
		public string ApplyTime { get; set; }

		/// <summary>
		/// 更改里程申请验证码
		/// </summary>
		public string ModifyTicket { get; set; }
	}
}
