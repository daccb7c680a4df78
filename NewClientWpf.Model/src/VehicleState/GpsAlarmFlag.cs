namespace NewClientWpf.Model.VehicleState
{
    /// <summary>
    /// The GPS status bit (bit 0 of the first status word): 0, no fix, is taken as an antenna
    /// outage.
    /// </summary>
    public enum GpsAlarmFlag
    {
        AntennaOutage = 0
    }
}
