namespace NewClientWpf.Service
{
    /// <summary>
    /// AlarmType values of the position alarms in a T-BOX message.
    /// </summary>
    public static class JsonPosAlarmTag
    {
        public const int POS_INFO = 1;
        public const int VEHICLE_DISMANTLING = 2;
        public const int T15 = 3;
    }
}
