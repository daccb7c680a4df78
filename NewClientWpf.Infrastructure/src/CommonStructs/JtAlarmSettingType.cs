namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Setting indices 0 to 4. EnableKey gates the extended alarm bits.
    /// </summary>
    public static class JtAlarmSettingType
    {
        public const int EnableAlarm = 0; // 报警监控总开关
        public const int EnableAlarmSms = 1; // 报警短信总开关
        public const int EnableAlarmSnapshot = 2; // 报警截图总开关
        public const int EnableAlarmSnapshotStorage = 3; // 是否存储图片
        public const int EnableKey = 4; // 使能扩展报警，如为真则处理ALARM-EXT中非0位的报警
    }
}
