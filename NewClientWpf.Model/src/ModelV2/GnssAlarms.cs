namespace NewClientWpf.Model.ModelV2
{
    /// <summary>
    /// GNSS sub-types (main type 113): DRIVER_REAL carries the overspeed type and both speed
    /// limits, ALL the overspeed type only.
    /// </summary>
    public enum GnssAlarms
    {
        DRIVER_REAL = 1,
        ALL = 4
    }
}
