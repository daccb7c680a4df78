namespace NewClientWpf.Model
{
    /// <summary>
    /// One inflection point of a route read back from a device, in degrees.
    /// </summary>
    public class Line_Points
    {
        public long Id { get; set; }
        public long roadID { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public int roadWidth { get; set; }
        public int maxDrivingTime { get; set; }
        public int minDrivingTime { get; set; }
        public int maxSpeed { get; set; }
        public int overSpeedDuration { get; set; }
        public int maxSpeedAtNight { get; set; }
        public int LatType { get; set; }
        public int LngType { get; set; }
        public int UseDrivingTime { get; set; }
        public int UseSpeedLimit { get; set; }
    }
}
