namespace NewClientWpf.Service
{
    /// <summary>
    /// Result codes of a face comparison that count as a match (driver identity types 0 and 5).
    /// </summary>
    public enum DriverMatchResult
    {
        DriverMatch = 0,
        PassengerMatch = 5
    }
}
