namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Thresholds of the intense driving alarms, the "[IntenseAlarmPara]" block.
    /// </summary>
    public class IntenseDrivingSetModel : BlockParamModel
    {
        public IntenseDrivingSetModel() : base("IntenseAlarmPara")
        {
        }
    }
}
