namespace NewClientWpf.Model
{
    /// <summary>
    /// Tells that a device went online or offline, or that its alarm state changed.
    /// </summary>
    public class VehicleOnlineParam
    {
        public string DevId { get; set; }
        public bool Online { get; set; }
        public int OnlineStatus { get; set; }
        public bool StateChanged { get; set; }
        public bool? IsAlarm { get; set; }
    }
}
