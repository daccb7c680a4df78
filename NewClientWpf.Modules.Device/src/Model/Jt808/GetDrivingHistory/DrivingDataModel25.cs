namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// Log record (0x25): time, type and text of one recorder log entry.
	/// </summary>
	public class DrivingDataModel25
	{
		public int Id { get; set; }
		public string Smft { get; set; }
		public string LogTime { get; set; }
		public string LogType { get; set; }
		public string LogDesc { get; set; }
	}
}
