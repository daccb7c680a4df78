namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Sensor (alarm input) settings: trigger level, linked channels, recording, snapshot, output
    /// and talk trigger of each input, and the vibration alarm count.
    /// </summary>
    public class SensorAlarmSetModel : BlockParamModel
    {
        public SensorAlarmSetModel() : base("SensorAlarmSet")
        {
        }

        /// <summary>
        /// The device is a JT/T 808 device, whose recording type codes are the reverse of the
        /// others'.
        /// </summary>
        public bool IsJtDev { get; set; }

        /// <summary>
        /// The device reports maxAlarmCount.
        /// </summary>
        public bool HasAlarmCount { get; set; }
    }
}
