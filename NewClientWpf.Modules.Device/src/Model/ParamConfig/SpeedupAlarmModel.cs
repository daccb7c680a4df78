namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Acceleration (G-sensor) alarm thresholds, the "[Gsensors]" block.
    /// </summary>
    public class SpeedupAlarmModel : BlockParamModel
    {
        public SpeedupAlarmModel() : base("Gsensors")
        {
        }
    }
}
