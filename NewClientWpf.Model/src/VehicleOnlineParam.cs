namespace NewClientWpf.Model
{
    /// <summary>
    /// Tells that a device went online or offline.
    /// </summary>
    public class VehicleOnlineParam
    {
        public string DevId { get; set; }
        public bool Online { get; set; }
        public bool StateChanged { get; set; }
    }
}
