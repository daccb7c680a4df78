namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Video occlusion alarm of each channel, the "[VideoODAlarmSet]" block.
    /// </summary>
    public class VideoOdAlarmSetModel : BlockParamModel
    {
        public VideoOdAlarmSetModel() : base("VideoODAlarmSet")
        {
        }
    }
}
