namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Main types of an alarm's attachment: 1 the JT/T 808 alarms (as a file name's peripheral
    /// id), 2 the vehicle alarms detailed in the extra-information file (maintype id).
    /// </summary>
    public enum MainType
    {
        EMERGENCY_ALARM = 1,
        ALARM_FIND = 2
    }
}
