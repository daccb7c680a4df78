using System.Collections.Generic;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// Accident suspicion record (0x22): one sample of speed and switch signals 7-16 with the last valid position; the *Data values feed the chart.
	/// </summary>
	public class DrivingDataModel22
	{
		public int Id { get; set; }
		public string Smft { get; set; }
		public string DTime { get; set; }
		public string DriverLicenseNum { get; set; }
		public string Latitude { get; set; }
		public string Longitude { get; set; }
		public string Altitude { get; set; }
		public string Speed { get; set; }
		public DateModel SpeedData { get; set; }
		public string Signal7 { get; set; }
		public DateModel Signal7Data { get; set; }
		public string Signal8 { get; set; }
		public DateModel Signal8Data { get; set; }
		public string Signal9 { get; set; }
		public DateModel Signal9Data { get; set; }
		public string Signal10 { get; set; }
		public DateModel Signal10Data { get; set; }
		public string Signal11 { get; set; }
		public DateModel Signal11Data { get; set; }
		public string Signal12 { get; set; }
		public DateModel Signal12Data { get; set; }
		public string Signal13 { get; set; }
		public DateModel Signal13Data { get; set; }
		public string Signal14 { get; set; }
		public DateModel Signal14Data { get; set; }
		public string Signal15 { get; set; }
		public DateModel Signal15Data { get; set; }
		public string Signal16 { get; set; }
		public DateModel Signal16Data { get; set; }
		public List<DrivingDataModel22Detail> Details { get; set; } = new List<DrivingDataModel22Detail>();
	}
}
