namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// Overtime driving record (0x23): driver and the start and end time and position.
	/// </summary>
	public class DrivingDataModel23
	{
		public int Id { get; set; }
		public string Smft { get; set; }
		public string DriverLicenseNum { get; set; }
		public string StartTime { get; set; }
		public string StartLat { get; set; }
		public string StartLng { get; set; }
		public string StartAltitude { get; set; }
		public string EndTime { get; set; }
		public string EndLat { get; set; }
		public string EndLng { get; set; }
		public string EndAltitude { get; set; }
	}
}
