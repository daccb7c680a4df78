namespace NewClientWpf.Model.ModelV2
{
    /// <summary>
    /// Height-limit sub-types (main type 115).
    /// </summary>
    public enum HeightLimitAlarms
    {
        LIMIT_HEIGHT_LIMIT_PASSING = 1
    }
}
