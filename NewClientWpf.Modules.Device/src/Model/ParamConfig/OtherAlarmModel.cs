namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Other alarms: fatigue, night driving and rest times, parking timeout, UPS and AI
    /// sound-light alarms, the "[OtherAlarmSet]" block, or the OtherAlarmSet element of the XML
    /// parameters.
    /// </summary>
    public class OtherAlarmModel : BlockParamModel
    {
        public OtherAlarmModel() : base("OtherAlarmSet", "OtherAlarmSet")
        {
        }

        public string NContDriveTime
        {
            get { return GetValue(nameof(NContDriveTime)); }
            set { SetValue(nameof(NContDriveTime), value); }
        }

        public string NMiniRestTime
        {
            get { return GetValue(nameof(NMiniRestTime)); }
            set { SetValue(nameof(NMiniRestTime), value); }
        }
    }
}
