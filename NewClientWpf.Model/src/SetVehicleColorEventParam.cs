namespace NewClientWpf.Model
{
    /// <summary>
    /// A device channel whose video colour is to be set.
    /// </summary>
    public class SetVehicleColorEventParam
    {
        public string DevId { get; set; }
        public int Chn { get; set; }
    }
}
