namespace NewClientWpf.Model.VehicleState
{
    /// <summary>
    /// The vehicle status codes that pick a vehicle's icon (0 online, 3 alarm, 9 stopaccon, 10
    /// stopaccoff, 2 parkaccon, any other offline).
    /// </summary>
    public enum VehicleStatus
    {
        Normal = 0,
        /// <summary>Online, as the monitor's GPS list colours a newly added online vehicle.</summary>
        DriverActive = Normal,
        Offline = 1,
        InvalidGps = 2,
        Alarm = 3,
        Parking = 9,
        Idling = 10
    }
}
