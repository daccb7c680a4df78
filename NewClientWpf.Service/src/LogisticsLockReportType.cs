namespace NewClientWpf.Service
{
    /// <summary>
    /// Report types of a logistics lock: 1 the unlock result and 2 a lock (8 another unlock), as
    /// ReportLockStatus reads them, then the settings and reports that follow.
    /// </summary>
    public enum LogisticsLockReportType
    {
        ReportLockUnlockResult = 1,
        SetLockVerificationCode = 3,
        SetLockPeriod = 4,
        SetLockReportOneByOne = 5,
        ReportAlarmFromLockOneByOne = 6,
        ReportElectricity = 7
    }
}
