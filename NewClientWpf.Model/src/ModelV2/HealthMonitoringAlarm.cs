namespace NewClientWpf.Model.ModelV2
{
    /// <summary>
    /// Epidemic-control sub-types (main type 203).
    /// </summary>
    public enum HealthMonitoringAlarm
    {
        DSM_TYPE_TEMPERATURE_ABNORMAL = 2,
        DSM_TYPE_HEALTHCODE_ALARM = 4
    }
}
