namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// ReportUnlockResultEventParam.ReportType: the lock's unlock reply, or the reply to an alarm clearance.
    /// </summary>
    public enum GpsReportType
    {
        UnlockResp = 1,
        AlarmHandleFeedback = 2
    }
}
