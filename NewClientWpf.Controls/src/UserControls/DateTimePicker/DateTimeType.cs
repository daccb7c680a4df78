namespace NewClientWpf.Controls.UserControls.DateTimePicker
{
    /// <summary>
    /// Enumeration for the different types of date time
    /// </summary>
    public enum DateTimeType
    {
        /// <summary>
        /// Zero, so an unset field defaults to both date and time.
        /// </summary>
        DateTime = 0,
        Date = 1,
        Time = 2,
        /// <summary>
        /// Names the area pages use for a full date range and a daily time range.
        /// </summary>
        DateTimeSegmented = DateTime,
        TimeSegmented = Time
    }
}
