namespace NewClientWpf.Service
{
    /// <summary>
    /// Result of a logistics lock report: 0 success, 1 failure, 2 locked but not unlocked.
    /// </summary>
    public enum LogisticsReportResult
    {
        Valid = 0,
        Failure = 1,
        LockSuccessUnlockFailure = 2
    }
}
