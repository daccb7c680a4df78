namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// Driver identity record (0x24): driver licence, name, time and the photo file.
	/// </summary>
	public class DrivingDataModel24
	{
		public int Id { get; set; }
		public string Smft { get; set; }
		public string DriverLicenseNum { get; set; }
		public string Name { get; set; }
		public string DTime { get; set; }
		public string ImgUrl { get; set; }
	}
}
