using NewClientWpf.Model;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// Driving status record (0x21): time, position, speed, the switch signals 7-16 and the data status bits; the *Data values feed the chart.
	/// </summary>
	public class DrivingDataModel21
	{
		public DrivingDataModel21()
		{
			Signals = new List<KeyValueModel>();
			DataStatus = new List<KeyValueModel>();
		}

		public string Id { get; set; }
		public string Smft { get; set; }
		public string DTime { get; set; }
		public string Latitude { get; set; }
		public string Longitude { get; set; }
		public string Altitude { get; set; }
		public string Speed { get; set; }
		public string OdometerReadingsSpd { get; set; }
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
		public string Status1 { get; set; }
		public string Status2 { get; set; }
		public string Status3 { get; set; }
		public string Status4 { get; set; }
		public string Status5 { get; set; }
		public string Status6 { get; set; }
		public string Status7 { get; set; }
		public string Status8 { get; set; }
		public List<KeyValueModel> Signals { get; set; }
		public List<KeyValueModel> DataStatus { get; set; }
	}
}
