/*
 * Defines string keys that name each parameter section of the JT808 and JT1076 parameter pages, as
 * constants of an internal class, so only this assembly can refer to them.
 */
namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// 参数区块类型
    /// </summary>
    internal class ParamSectionType
    {
        /// <summary>
        /// Each value repeats its field name exactly. Because these are const, the strings are
        /// compiled into the code that uses them, so changing a value changes the key every user
        /// compares against.
        /// </summary>
        public const string Jt808DevInfo = "Jt808DevInfo";
        public const string Jt808TalkMonitor = "Jt808TalkMonitor";
        public const string Jt808VehicleSetting = "Jt808VehicleSetting";
        public const string Jt808ServerSetting = "Jt808ServerSetting";
        public const string Jt808AlarmSetting = "Jt808AlarmSetting";
        /// <summary>
        /// Keys with the Jt1076 prefix name the audio and video sections; the keys above use Jt808.
        /// </summary>
        public const string Jt1076AvProperties = "Jt1076AvProperties";
        public const string Jt1076VideoChannel = "Jt1076VideoChannel";
        public const string Jt1076AlarmShield = "Jt1076AlarmShield";
        public const string Jt1076SpecialAlarmRecord = "Jt1076SpecialAlarmRecord";
        public const string Jt1076VideoAnalyze = "Jt1076VideoAnalyze";
        public const string Jt1076SleepAndWakeUp = "Jt1076SleepAndWakeUp";
        public const string Jt1076AvChannel = "Jt1076AvChannel";
        /// <summary>
        /// Regional variants of the ADAS, DSM and BSD sections get their own keys, so each variant
        /// can be told apart by its key alone.
        /// </summary>
        public const string Jt808AdasProperties = "Jt808AdasProperties";
        public const string Jt808JaltaRioAdasProperties = "Jt808JaltaRioAdasProperties";
        public const string Jt808HuNanAdasProperties = "Jt808HuNanAdasProperties";
        public const string Jt808YueAdasProperties = "Jt808YueAdasProperties";
        public const string Jt808JiAdasProperties = "Jt808JiAdasProperties";
        public const string Jt808JingAdasProperties = "Jt808JingAdasProperties";
        public const string Jt808TpmsProperties = "Jt808TpmsProperties";
        public const string Jt808DsmProperties = "Jt808DsmProperties";
        public const string Jt808JaltaRioDsmProperties = "Jt808JaltaRioDsmProperties";
        public const string Jt808HuNanDsmProperties = "Jt808HuNanDsmProperties";
        public const string Jt808YueDsmProperties = "Jt808YueDsmProperties";
        public const string Jt808JiDsmProperties = "Jt808JiDsmProperties";
        public const string Jt808GanDsmProperties = "Jt808GanDsmProperties";
        public const string Jt808JingDsmProperties = "Jt808JingDsmProperties";
        public const string Jt808BsdProperties = "Jt808BsdProperties";
        public const string Jt808JingBsdProperties = "Jt808JingBsdProperties";
        public const string Jt808HuNanVehicleMonitorProperties = "Jt808HuNanVehicleMonitorProperties";
        public const string Jt808HuNanDriverComparisonProperties = "Jt808HuNanDriverComparisonProperties";
        public const string Jt808HuNanDriverSnapshotProperties = "Jt808HuNanDriverSnapshotProperties";
        public const string Jt808DriverIdentityProperties = "Jt808DriverIdentityProperties";
        public const string Jt808VehicleStatusProperties = "Jt808VehicleStatusProperties";
        public const string Jt808DrivingStatusProperties = "Jt808DrivingStatusProperties";
        public const string Jt808VehicleFailureProperties = "Jt808VehicleFailureProperties";
        public const string Jt808YueSmartVideoProperties = "Jt808YueSmartVideoProperties";
        /// <summary>
        /// The remaining keys cover GNSS alarm, load and height-limit monitoring, and the SiChuan
        /// variants. Adding a section means adding one more constant here.
        /// </summary>
        public const string Jt808GnssAlarmProperties = "Jt808GnssAlarmProperties";
        public const string Jt808LoadMonitorProperties = "Jt808LoadMonitorProperties";
        public const string Jt808HeightLimitMonitorProperties = "Jt808HeightLimitMonitorProperties";
        public const string Jt808SiChuanAdasProperties = "Jt808SiChuanAdasProperties";
        public const string Jt808SiChuanDsmProperties = "Jt808SiChuanDsmProperties";
        public const string Jt808SiChuanIntenseDrivingProperties = "Jt808SiChuanIntenseDrivingProperties";
    }
}
