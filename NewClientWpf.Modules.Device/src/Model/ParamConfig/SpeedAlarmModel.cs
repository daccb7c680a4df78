namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Speed alarms of the "[SpdSet]" block; the speed percentage and the opening speed are in
    /// "[BaseSetup]".
    /// </summary>
    public class SpeedAlarmModel : BlockParamModel
    {
        public SpeedAlarmModel() : base("SpdSet")
        {
        }

        protected override string GetBlockName(string key)
        {
            return key == "m_SpeedPercent" || key == "m_OpenCarSpeed" ? "BaseSetup" : BlockName;
        }
    }
}
