namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// The first argument after the month of the dat calendar search: one answer per day of the
    /// month, over every disk.
    /// </summary>
    public enum RECORD_SAMPLING_TYPE
    {
        SAMPLING_YEAR_MONTH_DAY = 0
    }
}
