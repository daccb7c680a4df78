namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Sub-types (subtype id) of the vehicle alarms in an attachment's extra-information file.
    /// </summary>
    public enum VehicleAlarmSubType
    {
        VehiOverSpeed = 1,
        VehiDriverMatched = 2,
        VehiDriverNotMatched = 3
    }
}
