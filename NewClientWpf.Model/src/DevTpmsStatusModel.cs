namespace NewClientWpf.Model
{
    /// <summary>
    /// Both statuses are carried as strings and are not parsed here.
    /// </summary>
    public class ReportDevTpmsInfoModel
    {
        public string DevId { get; set; }
        public string DevTpmsStatus{ get; set; }
        public string DevTpmsAlarmStatus { get; set; }
    }

    /// <summary>
    /// Pressure, temperature, battery, names and states are all strings, several of them holding
    /// one entry per sensor. Parse them before comparing or doing arithmetic.
    /// </summary>
    public class DevTpmsStatusModel
    {
        /// <summary>
        /// 传感器校准标识
        /// </summary>
        public int CalibrationId { get; set; }
        /// <summary>
        /// 电池电量百分比
        /// </summary>
        public string BatteryPress { get; set; }
        /// <summary>
        /// 胎压
        /// </summary>
        public string CurTirePress { get; set; }
        /// <summary>
        /// 胎温
        /// </summary>
        public string CurTireTemperature { get; set; }
        /// <summary>
        /// 报警状态
        /// </summary>
        public string AlarmState { get; set; }
        /// <summary>
        /// 轮胎名称，数组，和传感器个数对应
        /// </summary>
        public string TireName { get; set; }
        /// <summary>
        /// 轮胎状态，数组，和传感器个数对应
        /// </summary>
        public string TireStatus { get; set; }
        /// <summary>
        /// 胎压单位：0:bar,1Psi,2kPa
        /// </summary>
        public int PressureUnit { get; set; }
        /// <summary>
        /// 轮胎ID
        /// </summary>
        public int TireId { get; set; }
    }
}
