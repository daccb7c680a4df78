namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Upload of the alarm attachments of the national standard protocol, the
    /// "[SuBiaoAlarmInfoUploadSet]" block.
    /// </summary>
    public class SuBiaoAlarmInfoUploadModel : BlockParamModel
    {
        public SuBiaoAlarmInfoUploadModel() : base("SuBiaoAlarmInfoUploadSet")
        {
        }
    }
}
