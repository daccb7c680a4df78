namespace NewClientWpf.Model
{
    /// <summary>
    /// A request to turn a position into an address: the id of the row to update, the device and
    /// the coordinates as text.
    /// </summary>
    public class PositionParam
    {
        public long Id { get; set; }
        public string DevId { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        /// <summary>False drops the request when its turn comes.</summary>
        public bool ShouldProcessThisRequest { get; set; }
    }
}
