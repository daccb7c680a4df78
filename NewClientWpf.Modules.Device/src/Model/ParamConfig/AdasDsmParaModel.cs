namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Intervals, warning times and speed thresholds of the ADAS and DSM alarms, the
    /// "[ADASDSMPara]" block.
    /// </summary>
    public class AdasDsmParaModel : BlockParamModel
    {
        public AdasDsmParaModel() : base("ADASDSMPara")
        {
        }

        public string AdasAlarmEnable
        {
            get { return GetValue(nameof(AdasAlarmEnable)); }
            set { SetValue(nameof(AdasAlarmEnable), value); }
        }

        public string DsmAlarmEnable
        {
            get { return GetValue(nameof(DsmAlarmEnable)); }
            set { SetValue(nameof(DsmAlarmEnable), value); }
        }
    }
}
