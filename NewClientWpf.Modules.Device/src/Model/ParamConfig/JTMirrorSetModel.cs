namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Mirror stream encoding of each channel of a JT/T 1076 device, the "[JT1076MirrorSet]" block.
    /// </summary>
    public class JTMirrorSetModel : BlockParamModel
    {
        public JTMirrorSetModel() : base("JT1076MirrorSet")
        {
        }
    }
}
