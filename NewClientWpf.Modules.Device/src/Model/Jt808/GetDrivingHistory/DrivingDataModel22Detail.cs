namespace NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory
{
	/// <summary>
	/// One speed and signal sample of an accident suspicion record.
	/// </summary>
	public class DrivingDataModel22Detail
	{
		public string DTime { get; set; }
		public string Speed { get; set; }
		public string Signal { get; set; }
	}
}
