namespace NewClientWpf.Modules.Record.Enums
{
    /// <summary>
    /// The vehicle flag (JtVehicleStateModel.VehicleFlag) that a position of a recording gives:
    /// Arrive a valid position (no flag, a normal vehicle), Communtication a report without a
    /// valid position (flag 2, which DeviceManager.GetJtVehileStatus shows as invalid GPS).
    /// </summary>
    public enum DeviceEventTypeEnum
    {
        Arrive = 0,
        Communtication = 2
    }
}
