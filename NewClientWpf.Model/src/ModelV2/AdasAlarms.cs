namespace NewClientWpf.Model.ModelV2
{
    /// <summary>
    /// ADAS sub-types (main type 100) whose extra columns the alarm lists show.
    /// </summary>
    public enum AdasAlarms
    {
        LDW_WARNING = 1,
        LANE_DEPARTURE = 2,
        UA_VELOCITY = 6,
        RA_VELOCITY = 16
    }
}
