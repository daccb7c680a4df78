namespace NewClientWpf.Model.ModelV2
{
    /// <summary>
    /// Handling-status filter of the alarm queries: 0 is every status, 1 not yet handled.
    /// </summary>
    public enum AlarmOperationStatus
    {
        All = 0,
        Unhandled = 1
    }
}
